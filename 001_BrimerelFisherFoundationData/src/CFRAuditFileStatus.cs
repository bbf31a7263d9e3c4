namespace BrimerelFisher.Foundation.Data
{
    /// <summary>
	/// This enum helps to identify the status of the file in terms of various actions performed on the file
	/// </summary>
	public enum CFRAuditFileStatus
	{
        /// <summary>
        /// To identify the Creation of File
        /// </summary>
        Created = 0b00_0000_0000,
        /// <summary>
        /// To Identify the lock based on the value set
        /// </summary>
		Locked  = 0b00_0000_0001,
        /// <summary>
        /// To identify the copy of file
        /// </summary>
		Copied  = 0b00_0000_0010,
        /// <summary>
        /// To identify if the file is moved
        /// </summary>
		Moved   = 0b00_0000_0100,
        /// <summary>
        /// To identify if the file is Deleted
        /// </summary>
		Deleted = 0b00_0000_1000,
        /// <summary>
        /// To Identify if the file is Modified
        /// </summary>
		Modified= 0b00_0001_0000,
        /// <summary>
        /// To identify if the file is Renamed
        /// </summary>
		Renamed = 0b00_0010_0000
    }
}
