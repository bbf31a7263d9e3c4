namespace BrimerelFisher.Foundation.Data
{
    /// <summary>
    /// This enum holds the different states that a barcode can inhabit.
    /// </summary>
    public enum BarcodeStatus
    {
        /// <summary>
        /// The barcode has not been read by the instrument.
        /// </summary>
        NotRead,
        /// <summary>
        /// This has been successfully read by the instrument.
        /// </summary>
        Read,
        /// <summary>
        /// The barcode could not be read by the instrument.
        /// </summary>
        Unreadable,
        /// <summary>
        /// An error has occured, there is something wrong with the barcode.
        /// </summary>
        Error,
        /// <summary>
        /// Indicates if the tray is waiting for the barcode results status.
        /// </summary>
        Wait,
    }
}
