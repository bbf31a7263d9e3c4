namespace BrimerelFisher.Foundation.Data
{
    /// <summary>
    /// This enum holds the different column types.
    /// </summary>
    public enum ColumnsTypes
    {
        /// <summary>
        /// Column Type - TextBox
        /// </summary>
        TextBox,

        /// <summary>
        /// Column Type - ComboBox
        /// </summary>
        ComboBox,

        /// <summary>
        /// Column Type - Label
        /// </summary>
        Label,
        
        /// <summary>
        /// Column Type - Double
        /// </summary>
        Double,
        
        /// <summary>
        /// Column Type - CheckBox
        /// </summary>
        CheckBox
    }
}
