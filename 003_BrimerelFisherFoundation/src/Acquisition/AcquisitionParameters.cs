namespace BrimerelFisher.Foundation.Acquisition
{
    using System;

    /// <summary>
    /// The programs run before and after a sequence's acquisition; either may be null.
    /// </summary>
    [Serializable]
    public class AcquisitionParameters : ICloneable
    {
        public Program PreAcquisitionProgram { get; set; }

        public Program PostAcquisitionProgram { get; set; }

        /// <summary>
        /// Gives a copy with its own clones of the programs.
        /// </summary>
        public object Clone()
        {
            var clone = (AcquisitionParameters)MemberwiseClone();
            clone.PreAcquisitionProgram = (Program)PreAcquisitionProgram?.Clone();
            clone.PostAcquisitionProgram = (Program)PostAcquisitionProgram?.Clone();
            return clone;
        }
    }
}
