using System;
using System.Collections;
using System.Collections.Generic;

namespace BrimerelFisher.Foundation.Acquisition
{
    /// <summary>
    /// Represents a collection of acquisition samples for the Acquisition server.
    /// </summary>
    [Serializable]
    public sealed class AcquisitionSampleCollection : CollectionBase, ICloneable, IEnumerable<AcquisitionSample>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="AcquisitionSampleCollection"/> class.
        /// </summary>
        public AcquisitionSampleCollection()
        {

        }

		/// <summary>
		/// Initializes a new instance of the <see cref="AcquisitionSampleCollection"/> class.
		/// </summary>
		/// <param name="samples">The samples to add to this collection.</param>
		public AcquisitionSampleCollection(IEnumerable<BrimerelFisher.Foundation.Data.Sample> samples)
        {
            // A null samples argument throws at the foreach. Each sample is wrapped with its Id
            // kept, so a repeated Id throws ArgumentException.
            foreach (var sample in samples)
            {
                var acqSample = new AcquisitionSample(sample);

                this.CheckNotPresent(acqSample);

                // Adds through InnerList, so the CollectionBase insert hooks are not called.
                this.InnerList.Add(acqSample);
            }
        }

        #region Public Properties
        /// <summary>
        /// Gets the acquisition sample at a specific index.
        /// </summary>
        public AcquisitionSample this[int index]
        {
            get
            {
                // An index out of range throws ArgumentOutOfRangeException.
                return (AcquisitionSample)this.InnerList[index];
            }
        }

        /// <summary>
        /// Gets the acquisition sample with a specific id.
        /// </summary>
        public AcquisitionSample this[Guid id]
        {
            get
            {
                // Linear scan; returns the first match, or null when no sample has the id.
                foreach (AcquisitionSample acqSample in this.InnerList)
                {
                    if (acqSample.Id == id)
                    {
                        return acqSample;
                    }
                }

                return null;
            }
        }
        #endregion


        #region Public methods
        /// <summary>
        /// Adds a sample to this collection.
        /// </summary>
        /// <param name="acquisitionSample"></param>
        /// <returns>
        /// Index of the sample just added.
        /// </returns>
        public int Add(AcquisitionSample acquisitionSample)
        {
            // Ids must be unique; a duplicate throws ArgumentException before anything is added.
            this.CheckNotPresent(acquisitionSample);

            return this.List.Add(acquisitionSample);
        }

        /// <summary>
        /// Inserts a sample to this collection at a specific index.
        /// </summary>
        /// <param name="index">The index at which the sample is to be placed.</param>
        /// <param name="acquisitionSample">The sample to insert into this collection.</param>
        public void Insert(int index, AcquisitionSample acquisitionSample)
        {
            this.CheckNotPresent(acquisitionSample);

            this.List.Insert(index, acquisitionSample);
        }

        /// <summary>
        /// Removes a sample from this collection.
        /// </summary>
        /// <param name="acquisitionSample">The sample to remove.</param>
        public void Remove(AcquisitionSample acquisitionSample)
        {
            // Matches by the sample's Equals, not by Id; CollectionBase throws ArgumentException
            // when the sample is not present.
            this.List.Remove(acquisitionSample);
        }

        /// <summary>
        /// Removes a sample from this collection.
        /// </summary>
        /// <param name="sampleId">The id of the sample to remove.</param>
        public void Remove(Guid sampleId)
        {
            AcquisitionSample acquisitionSample = this[sampleId];

            // An unknown id is ignored rather than throwing.
            if (acquisitionSample != null)
            {
                this.List.Remove(acquisitionSample);
            }
        }

        /// <summary>
        /// Determines whether this collection contains a specific sample.
        /// </summary>
        /// <param name="acquisitionSample">The sample to search for.</param>
        /// <returns>
        /// true if this collection contains the sample, otherwise false.
        /// </returns>
        public bool Contains(AcquisitionSample acquisitionSample)
        {
            // Uses the sample's Equals, so the result can differ from Contains(Guid), which
            // compares Ids.
            return this.InnerList.Contains(acquisitionSample);
        }

        /// <summary>
        /// Determines whether this collection contains a sample with a specific id.
        /// </summary>
        /// <param name="sampleId">The id of the sample to search for.</param>
        /// <returns>
        /// true if this collection contains the sample, otherwise false.
        /// </returns>
        public bool Contains(Guid sampleId)
        {
            AcquisitionSample value = this[sampleId];

            return (value != null);
        }

        /// <summary>
        /// Searches for a specified sample and returns the zero-based index of the first occurrence within this collection.
        /// </summary>
        /// <param name="acquisitionSample">The sample to locate inthis collection.</param>
        /// <returns>
        /// The zero-based index of the first occurrence of value in this collection, if found; otherwise, -1.
        /// </returns>
        public int IndexOf(AcquisitionSample acquisitionSample)
        {
            return this.InnerList.IndexOf(acquisitionSample);
        }

        /// <summary>
        /// Searches for a sample with a specific id and returns the zero-based index of the first occurrence within this collection.
        /// </summary>
        /// <param name="sampleId">The id of the sample to locate inthis collection.</param>
        /// <returns>
        /// The zero-based index of the first occurrence of value in this collection, if found; otherwise, -1.
        /// </returns>
        public int IndexOf(Guid sampleId)
        {
            // Returns -1 when no sample has the id.
            for (int i = 0; i < this.InnerList.Count; ++i)
            {
                AcquisitionSample sample = (AcquisitionSample)this.InnerList[i];
                if (sample.Id == sampleId)
                {
                    return i;
                }
            }

            return -1;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Linear check by Id, so building a collection of n samples costs O(n²) comparisons.
        /// </summary>
        private void CheckNotPresent(BrimerelFisher.Foundation.Data.Sample acquisitionSample)
        {
            foreach (AcquisitionSample previousSample in this.InnerList)
            {
                if (previousSample.Id == acquisitionSample.Id)
                {
                    throw new ArgumentException(BrimerelFisher.Foundation.Acquisition.Properties.Resources.SampleAlreadyPresentException);
                }
            }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Each sample is cloned, so the copies get their own error lists; the duplicate check is
        /// not repeated.
        /// </summary>
        public object Clone()
        {
            var clone = new AcquisitionSampleCollection();

            foreach (AcquisitionSample acquisitionSample in this.InnerList)
            {
                clone.InnerList.Add(acquisitionSample.Clone());
            }

            return clone;
        }

        #endregion

        #region IEnumerable<AcquisitionSample> Members

        /// <summary>
        /// Hides CollectionBase.GetEnumerator; code that sees the collection only as CollectionBase
        /// or IEnumerable still gets the non-generic enumerator.
        /// </summary>
        public new IEnumerator<AcquisitionSample> GetEnumerator()
        {
            foreach (AcquisitionSample value in InnerList)
            {
                yield return value;
            }
        }

        #endregion

        /// <summary>
        /// index is the first position written in array; an array too small to hold every sample
        /// from there throws.
        /// </summary>
        public void CopyTo(AcquisitionSample[] array, int index)
        {
            ((ICollection)this).CopyTo(array, index);
        }
    }
}
