using System;
using System.Collections.Generic;

namespace BrimerelFisher.Foundation.Data
{
    /// <summary>
    /// Display settings for one grid column. Width and Places are stored as the strings given and
    /// are not parsed here.
    /// </summary>
    [Serializable]
    public class DisplayedColumnGridSetting : System.ICloneable
    {
        #region Constructors

        /// <summary>
        /// The chained parameterless constructor does nothing, so fields not set here keep their
        /// initializers. ColumnKey stays 0 and ColumnHeaderText stays null.
        /// </summary>
        public DisplayedColumnGridSetting(string item,
                                          string width,
                                          string places,
                                          int pos,
                                          bool isFactoryDefault,
                                          bool isDisplayed,
                                          bool exclude,
                                          bool isLock,
                                          ColumnsTypes columnType)
            : this()
        {
            m_position = pos;
            m_item = item;
            m_columnType = columnType;

            m_width = width;
            m_places = places;
            m_isFactoryDefault = isFactoryDefault;
            m_isDisplayedColumn = isDisplayed;
            m_isLock = isLock;
            m_isExcludeColumn = exclude;
        }

        /// <summary>
        /// Same as the constructor above, plus ColumnKey. ColumnHeaderText stays null.
        /// </summary>
        public DisplayedColumnGridSetting(string item,
                                          string width,
                                          string places,
                                          int pos,
                                          bool isFactoryDefault,
                                          bool isDisplayed,
                                          bool exclude,
                                          bool isLock,
                                          ColumnsTypes columnType,
                                          int columnKey)
            : this()
        {
            m_position = pos;
            m_item = item;
            m_columnType = columnType;

            m_width = width;
            m_places = places;
            m_isFactoryDefault = isFactoryDefault;
            m_isDisplayedColumn = isDisplayed;
            m_isLock = isLock;
            m_isExcludeColumn = exclude;
            m_columnKey = columnKey;
        }

        /// <summary>
        /// Takes no display, lock or type arguments, so IsDisplayed and IsLock stay false and
        /// ColumnType keeps the enum's default value.
        /// </summary>
        public DisplayedColumnGridSetting(string item,
                                          string width,
                                          string places,
                                          int pos,
                                          bool isFactoryDefault,
                                          bool exclude)
        {
            m_item = item;
            m_width = width;
            m_places = places;
            m_position = pos;
            m_isFactoryDefault = isFactoryDefault;
            m_isExcludeColumn = exclude;
        }

        /// <summary>
        /// Same as the first constructor, plus header text. ColumnKey stays 0.
        /// </summary>
        public DisplayedColumnGridSetting(string item,
                                          string width,
                                          string places,
                                          int pos,
                                          bool isFactoryDefault,
                                          bool isDisplayed,
                                          bool exclude,
                                          bool isLock,
                                          ColumnsTypes columnType,
                                          string columnHeaderText)
            : this()
        {
            m_position = pos;
            m_item = item;
            m_columnType = columnType;

            m_width = width;
            m_places = places;
            m_isFactoryDefault = isFactoryDefault;
            m_isDisplayedColumn = isDisplayed;
            m_isLock = isLock;
            m_isExcludeColumn = exclude;
            m_columnHeaderText = columnHeaderText;
        }

        #endregion Constructors

        #region Variables

        /// <summary>
        /// These initializers run for every constructor, so any field a constructor omits keeps the
        /// value given here.
        /// </summary>
        private string m_item = null;
        private string m_width = null;
        private string m_places = null;
        private int m_position = 0;
        private bool m_isFactoryDefault = false;
        private bool m_isExcludeColumn = false;
        private bool m_isDisplayedColumn = false;
        private ColumnsTypes m_columnType;
        private bool m_isLock = false;
        private string m_columnHeaderText = null;
        private int m_columnKey;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets column name.
        /// </summary>
        public string Item
        {
            get { return m_item; }
            set { m_item = value; }
        }

        /// <summary>
        /// Gets or sets whether column is displayed in grid.
        /// </summary>
        public bool IsDisplayed
        {
            get { return this.m_isDisplayedColumn; }
            set { this.m_isDisplayedColumn = value; }
        }

        /// <summary>
        /// Gets or sets width of the column.
        /// </summary>
        public string Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating how many precision digits to show the value in the column.
        /// </summary>
        public string Places
        {
            get { return m_places; }
            set { m_places = value; }
        }

        /// <summary>
        /// Gets or sets column position in grid.
        /// </summary>
        public int Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        /// <summary>
        /// Gets or sets whether column is displayed in manufacturer default grid.
        /// </summary>
        public bool IsFactoryDefault
        {
            get { return m_isFactoryDefault; }
            set { m_isFactoryDefault = value; }
        }

        /// <summary>
        /// Gets or sets whether column is a member of excluded column collection.
        /// </summary>
        public bool Exclude
        {
            get { return m_isExcludeColumn; }
            set { m_isExcludeColumn = value; }
        }

        /// <summary>
        /// Gets or sets the column header text for display on Results page.
        /// </summary>
        public string ColumnHeaderText
        {
            get { return m_columnHeaderText; }
            set { m_columnHeaderText = value; }
        }

        /// <summary>
        /// Leaves every field at its initializer: null strings, zero position and key, and false
        /// flags.
        /// </summary>
        public DisplayedColumnGridSetting()
        {
        }

        /// <summary>
        /// True if the columns position is locked, false otherwise.
        /// </summary>
        public bool IsLock
        {
            get { return m_isLock; }
            set { m_isLock = value; }
        }

        /// <summary>
        /// Gets or sets the column type such as SampleColumns or PeakColumns
        /// </summary>
        public ColumnsTypes ColumnType
        {
            get { return m_columnType; }
            set { m_columnType = value; }
        }

        public int ColumnKey
        {
            get { return m_columnKey; }
            set { m_columnKey = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Extract from input DisplayedColumnGridSetting list those columns with IsDisplayed=true.
        /// </summary>
        /// <param name="allColumns">All DisplayedColumnGridSetting in a collection.</param>
        /// <returns>An empty array if no DisplayedColumnGridSetting is found in the input list.</returns>
        public static DisplayedColumnGridSetting[] ExtractDisplayedColumns(DisplayedColumnGridSetting[] allColumns)
        {
            // Keeps input order and returns the same instances, not copies. An empty input gives
            // an empty array. A null array or a null element throws NullReferenceException.
            List<DisplayedColumnGridSetting> columns = new List<DisplayedColumnGridSetting>();

            foreach (DisplayedColumnGridSetting column in allColumns)
            {
                if (column.IsDisplayed)
                {
                    columns.Add(column);
                }
            }

            return columns.ToArray();
        }

        /// <summary>
        /// Extract from input DisplayedColumnGridSetting list those columns with IsDisplayed=false.
        /// </summary>
        /// <param name="allColumns">All DisplayedColumnGridSetting.</param>
        /// <returns>Array of DisplayedColumnGridSetting. An empty array will be returned is there is no column found.</returns>
        public static DisplayedColumnGridSetting[] ExtractAvailableColumns(DisplayedColumnGridSetting[] allColumns)
        {
            // Complement of ExtractDisplayedColumns: each input column lands in exactly one of the
            // two results.
            List<DisplayedColumnGridSetting> columns = new List<DisplayedColumnGridSetting>();

            foreach (DisplayedColumnGridSetting column in allColumns)
            {
                if (column.IsDisplayed == false)
                {
                    columns.Add(column);
                }
            }

            return columns.ToArray();
        }

        #endregion Methods

        #region ICloneable Members

        public object Clone()
        {
            // A shallow copy gives an independent object here, because every field is either an
            // immutable string or a value type.
            return this.MemberwiseClone();
        }

        #endregion
    }
}
