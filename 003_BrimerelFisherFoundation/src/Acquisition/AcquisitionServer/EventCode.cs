namespace BrimerelFisher.Foundation.Acquisition.AcquisitionServer
{
    /// <summary>
    /// The code of an adapter monitor event; no code names a member.
    /// </summary>
    public enum EventCode
    {
    }
}
