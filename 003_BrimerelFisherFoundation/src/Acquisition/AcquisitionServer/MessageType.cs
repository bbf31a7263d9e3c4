namespace BrimerelFisher.Foundation.Acquisition.AcquisitionServer
{
    /// <summary>
    /// The type of an adapter monitor display message; no code names a member.
    /// </summary>
    public enum MessageType
    {
    }
}
