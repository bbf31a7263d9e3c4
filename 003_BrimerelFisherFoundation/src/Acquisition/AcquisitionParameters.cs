namespace BrimerelFisher.Foundation.Acquisition
{
    using System;

    /// <summary>
    /// The programs run before and after a sequence's acquisition; either may be null.
    /// </summary>
    [Serializable]
    public class AcquisitionParameters : ICloneable
    {
        /// <summary>
        /// Gets or sets the program run before the acquisition.
        /// </summary>
        public Program PreAcquisitionProgram { get; set; }

        /// <summary>
        /// Gets or sets the program run after the acquisition.
        /// </summary>
        public Program PostAcquisitionProgram { get; set; }

        /// <summary>
        /// Gives a copy with its own clones of the programs.
        /// </summary>
        public object Clone()
        {
            var clone = (AcquisitionParameters)MemberwiseClone();
            if (PreAcquisitionProgram != null)
            {
                clone.PreAcquisitionProgram = (Program)PreAcquisitionProgram.Clone();
            }

            if (PostAcquisitionProgram != null)
            {
                clone.PostAcquisitionProgram = (Program)PostAcquisitionProgram.Clone();
            }

            return clone;
        }
    }
}
