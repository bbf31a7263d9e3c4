namespace BrimerelFisher.Foundation.Acquisition
{
    /// <summary>
    /// A change of the acquisition server's state; no code names a member.
    /// </summary>
    public enum ServiceStateEvent
    {
    }
}
