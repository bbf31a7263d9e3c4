using System;
using System.IO;

using BrimerelFisher.Foundation.Utilities;

namespace BrimerelFisher.Foundation.Data
{
    /// <summary>
    /// Defines an instrument control program description, including binary data. The intended 
    /// usage is for vendors to save their control information about a sample or batch,
    /// such as sampler position or pump control program. The framework provides no interpretation 
    /// for this data, simply storing it as user-provided plain text & a byte[].
    /// </summary>
    [Serializable]
    public class ExternalInstrumentMethodInformation : ICloneable
    {
        #region Constructors

        /// <summary>
        /// An empty name is rejected as well as a null one, both with ArgumentNullException. Text
        /// may be null.
        /// </summary>
        public ExternalInstrumentMethodInformation(string name, string text, MemoryStream dataStream)
        {
            if (name == null || name.Length <= 0)
                {
                    throw new ArgumentNullException(Properties.Resources.ExternalInstrumentMethodInformationNameParameter, Properties.Resources.ExternalInstrumentMethodInformationCtor1);
                }
                m_Name = name;
            m_Text = text;

            if (dataStream == null)
            {
                throw new ArgumentNullException(Properties.Resources.ExternalInstrumentMethodInformationParameter, Properties.Resources.ExternalInstrumentMethodInformationCtor1);
            }
            else
            {
                // Rewinds the caller's stream and keeps a copy of exactly its bytes.
                dataStream.Seek(0, SeekOrigin.Begin);

                m_DataArray = dataStream.ToArray();
            }
        }

        public ExternalInstrumentMethodInformation(string name, string text)
        {
            if (name == null || name.Length <= 0)
            {
                throw new ArgumentNullException(Properties.Resources.ExternalInstrumentMethodInformationNameParameter, Properties.Resources.ExternalInstrumentMethodInformationCtor3);
            }
            m_Name = name;
            m_Text = text;

            // An empty array rather than null, so GetBinaryData and Clone can use the data without
            // a null check.
            m_DataArray = new byte[0];
        }

        /// <summary>
        /// This constructor leaves Text null.
        /// </summary>
        public ExternalInstrumentMethodInformation(string name, MemoryStream dataStream)
        {
                if (name == null || name.Length <= 0)
                {
                    throw new ArgumentNullException(Properties.Resources.ExternalInstrumentMethodInformationNameParameter, Properties.Resources.ExternalInstrumentMethodInformationCtor2);
                }
                m_Name = name;

                if (dataStream == null)
                {
                    throw new ArgumentNullException(Properties.Resources.ExternalInstrumentMethodInformationParameter, Properties.Resources.ExternalInstrumentMethodInformationCtor2);
                }
                else
                {
                    dataStream.Seek(0, SeekOrigin.Begin);

                    m_DataArray = dataStream.ToArray();
                }
            }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the name of this control information.
        /// </summary>
        public string Name
        {
            get
            {
                return m_Name;
            }
        }

        /// <summary>
        /// Gets a text document that provides additional user-readable context about the binary data.
        /// </summary>
        public string Text
        {
            get
            {
                return m_Text;
            }
        }

        #endregion Properties

        /// <summary>
        /// Provides the named instrument method data via the destination stream 
        /// </summary>
        /// <param name="dataStream">Destination stream that receives the binary data.</param>
        public bool GetBinaryData(Stream dataStream)
        {
                if (dataStream == null)
                {
                    throw new ArgumentNullException(Properties.Resources.ExternalInstrumentMethodInformationParameter, Properties.Resources.ExternalInstrumentMethodInformationGetBinaryData);
                }

                bool successfullyWritten = true;

                try
                {
                    // Writes at the destination's current position, then rewinds it to 0 so the
                    // caller can read from the start. Only IOException turns into a false result.
                    // Other exceptions propagate, such as those from a stream that cannot seek.
                    dataStream.Write(m_DataArray, 0, m_DataArray.Length);
                    dataStream.Seek(0, SeekOrigin.Begin);
                }
                catch (IOException)
                {
                    successfullyWritten = false;
                }

                return successfullyWritten;
            }

        #region ICloneable Members

        public virtual object Clone()
        {
            // Goes through the name-and-text constructor, then gives the clone its own copy of the
            // data array rather than sharing this one.
            ExternalInstrumentMethodInformation clonedObject = new ExternalInstrumentMethodInformation(m_Name, m_Text);

            if (m_DataArray != null)
            {
                clonedObject.m_DataArray = (byte[])m_DataArray.Clone();
            }

            return clonedObject;
        }

        #endregion

        #region Member variables

                    private string m_Text;

                    private string m_Name;

                    private byte[] m_DataArray;

        #endregion Member variables
    }
}
