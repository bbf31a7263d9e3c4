namespace BrimerelFisher.Foundation.Acquisition
{
    using System;

    /// <summary>
    /// Base class for extension message bodies.
    /// </summary>
    public abstract class AbstractMessageBodyClass
    {
        /// <summary>
        /// Options for message Filter/query
        /// </summary>
        protected static Guid MessageTypeId;
    }
}
