using System;
using System.Collections;
using System.Collections.Generic;

namespace BrimerelFisher.Foundation.Data
{
    /// <summary>
    /// A collection of <see cref="Sample"/> objects that have a unique ID per sample.
    /// </summary>
    /// <remarks>
    /// Each sample <i>must</i> have a unique ID.  Typically a sample's ID is assigned by the ISampleLoader implementation.  Some of the Foundation APIs need to find a specific sample
    /// by its ID and it assumes it will find and only find one. (It returns the first it idenitifies.)  I mention this because the base <see cref="Sample"/> 
    /// class has an ID has a property that is public, so you have to be careful if you create a copy you don't copy the original ID. Use <see cref="SampleSet::SetSample"/> to replace the sample with an equivelent in case in the current instance is in use. 
    /// </remarks>
	[Serializable]
	public class SampleCollection : CollectionBase, ICloneable, IEnumerable<Sample>
	{
        /// <summary>
        /// Create an empty sample set.
        /// </summary>
		public SampleCollection()
		{
		}

        /// <summary>
        /// Return the sample at <paramref name="index"/>.
        /// </summary>
        public Sample this[ int index ]
        {
            get
            {
                // Read-only indexer. An index outside the list throws ArgumentOutOfRangeException.
                return ( Sample )InnerList[ index ];
            }
        }

        /// <summary>
        /// Return the sample with <paramref name="id"/>, or null if it is not found in this instance.
        /// </summary>
        public Sample this[ Guid id ]
        {
            get
            {
                // Linear scan that returns the first match. Add and Insert keep ids unique.
                foreach ( Sample sample in InnerList )
                {
                    if ( sample.Id == id )
                    {
                        return sample;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Add <paramref name="sample"/> to the end of the list.
        /// </summary>
        public int Add(Sample sample)
        {
            // A sample whose Id is already present throws ArgumentException, even if it is a
            // different object. The scan makes each Add linear in the collection size.
            CheckNotPresent(sample);

            return List.Add( sample );
        }

        /// <summary>
        /// Insert <paramref name="sample"/> at <paramref name="index"/>.
        /// </summary>
        public void Insert(int index, Sample sample)
        {
            CheckNotPresent(sample);
            
            List.Insert( index, sample );
        }

        /// <summary>
        /// Remove <paramref name="sample"/> from set.
        /// </summary>
        public void Remove(Sample sample)
        {
            // Matches by reference, because Sample does not override Equals. A different object
            // with the same Id is not removed; Remove(Guid) handles that case. A sample not in the
            // list throws ArgumentException.
            List.Remove( sample );
        }

        /// <summary>
        /// Remove the sample with <paramref name="idSample"/> from this instance.
        /// </summary>
        public void Remove(Guid idSample)
        {
            Sample sample = this[ idSample ];

            // An unknown id is ignored rather than throwing.
            if ( sample != null )
            {
                List.Remove( sample );
            }
        }

        /// <summary>
        /// Returns true if this instance contains <paramref name="sample"/>.
        /// </summary>
        public bool Contains(Sample sample)
        {
            return InnerList.Contains( sample );
        }

        /// <summary>
        /// Returns true if this instance contains a sample with id <paramref name="idSample"/>.
        /// </summary>
        public bool Contains(Guid idSample)
        {
            return ( ( this[ idSample ] != null ) ? true : false );
        }

        /// <summary>
        /// Returns the index of <paramref name="sample"/>, or -1 if it is not found in this instance.
        /// </summary>
        public int IndexOf(Sample sample)
        {
            return InnerList.IndexOf( sample );
        }

        /// <summary>
        /// Returns the index of the sample with <paramref name="idSample"/>, or -1 if it is not found in this instance.
        /// </summary>
        public int IndexOf(Guid idSample)
        {
            for ( int index = 0; index < InnerList.Count; index++ )
            {
                if ( ( ( Sample )InnerList[ index ] ).Id == idSample )
                {
                    return index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Throws an exception if the <paramref name="sample"/>s ID already exists in this instance.
        /// </summary>
        private void CheckNotPresent(Sample sample)
        {
            foreach ( Sample s in InnerList )
            {
                if ( s.Id == sample.Id )
                {
                    throw new ArgumentException( Properties.Resources.SampleAlreadyPresentException );
                }
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Returns a copy of this instance and clones the <see cref="Sample"/>s in this instance.
        /// </summary>
        public virtual object Clone()
        {
            SampleCollection copy = new SampleCollection();

            foreach ( Sample sample in InnerList )
            {
                // Added straight to InnerList, bypassing CheckNotPresent. The clones keep their
                // ids, so the copy shares every id with this collection.
                copy.InnerList.Add( sample.Clone() );
            }

            return copy;
        }

        #endregion

        #region IEnumerable<Sample> Members

        /// <summary>
        /// Copies the <see cref="Sample"/> from this instance to <paramref name="array"/> startign at <paramref name="index"/>.
        /// </summary>
        public void CopyTo(Sample[] array, int index)
        {
            // CollectionBase implements CopyTo explicitly on ICollection, so the call needs the
            // interface cast.
            ICollection inner = this;

            inner.CopyTo( array, index );
        }

        /// <summary>
        /// Hides the non-generic enumerator with a typed one. It runs lazily, and changing the
        /// collection during enumeration throws InvalidOperationException.
        /// </summary>
        public new IEnumerator<Sample> GetEnumerator()
        {
            IEnumerator enumerator = InnerList.GetEnumerator();

            while ( enumerator.MoveNext() )
            {
                Sample sample = ( Sample )enumerator.Current;

                yield return sample;
            }
        }

        #endregion
    }
}
