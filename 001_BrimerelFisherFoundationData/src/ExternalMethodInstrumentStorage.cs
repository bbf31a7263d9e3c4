using System;

namespace BrimerelFisher.Foundation.Data
{
    /// <summary>
    /// Holds copies of the external instrument method information that belongs to a sample or batch.
    /// </summary>
    [Serializable]
    internal class ExternalMethodInstrumentStorage
    {
        #region Public External Instrument Method members
        /// <summary>
        /// Framework interface to retrieve the instrument method information set for this sample or batch.
        /// </summary>
        public ExternalInstrumentMethodInformation[] GetExternalInstrumentMethodInformationArray()
        {
            // Returns clones, so callers never hold the stored objects. An empty store gives an
            // empty array, never null.
            return Copy(m_externalInstrumentMethodInformationArray);
        }

        /// <summary>
        /// Framework interface to set the instrument method information set for this sample or batch.
        /// </summary>
        public void SetExternalInstrumentMethodInformationArray(ExternalInstrumentMethodInformation[] externalInstrumentMethodInformationArray)
        {
            // Null is treated as clearing the store.
            if (externalInstrumentMethodInformationArray == null)
            {
                m_externalInstrumentMethodInformationArray = new ExternalInstrumentMethodInformation[0];
                return;
            }

            m_externalInstrumentMethodInformationArray = Copy(externalInstrumentMethodInformationArray);
        }
        #endregion Public External Instrument Method members

        #region Helper functions and member variables

        private static ExternalInstrumentMethodInformation[] Copy(ExternalInstrumentMethodInformation[] source)
        {
            ExternalInstrumentMethodInformation[] externalInstrumentMethodInformationArray = new ExternalInstrumentMethodInformation[source.Length];

            for (int index = 0; index < source.Length; index++)
            {
                // Each entry is cloned, so the store never shares objects with the caller's array.
                // A null element throws NullReferenceException.
                externalInstrumentMethodInformationArray[index] = (ExternalInstrumentMethodInformation)source[index].Clone();
            }

            return externalInstrumentMethodInformationArray;
        }

        #endregion Helper functions and member variables

        #region Data Members
        /// <summary>
        /// Starts empty so the getter never returns null.
        /// </summary>
        private ExternalInstrumentMethodInformation[] m_externalInstrumentMethodInformationArray = new ExternalInstrumentMethodInformation[0];

        #endregion
    }
}
