namespace BrimerelFisher.Foundation.Data
{
	/// <summary>
	/// Value type, so assignment and passing copy every field. The seven peak flags share m_flags
	/// as bits 1, 2, 4, 8, 16, 32 and 64. The named mask constants give those bit values, while the
	/// properties below use the literals.
	/// </summary>
	public struct DataPoint
	{
		private const short LabelFragmentedMask = 1;

		private const short LabelMergedMask = 2;

		private const short LabelReferenceMask = 4;

		private const short LabelExceptionMask = 8;

		private const short LabelModifiedMask = 16;

		private const short LabelSaturatedMask = 32;

		private const short LabelLockPeakMask = 64;

		private double m_position;

		private double m_intensity;

		private double m_basePeakMass;

		private int m_scanPosition;

		private short m_flags;

		public double Position
		{
			get
			{
				return this.m_position;
			}
			set
			{
				this.m_position = value;
			}
		}

		public double Intensity
		{
			get
			{
				return this.m_intensity;
			}
			set
			{
				this.m_intensity = value;
			}
		}

		public double BasePeakMass
		{
			get
			{
				return this.m_basePeakMass;
			}
			set
			{
				this.m_basePeakMass = value;
			}
		}

		public int ScanPosition
		{
			get
			{
				return this.m_scanPosition;
			}
			set
			{
				this.m_scanPosition = value;
			}
		}

		public short Flags
		{
			get
			{
				return this.m_flags;
			}
			set
			{
				this.m_flags = value;
			}
		}

		public bool Saturated
		{
			get
			{
				return ((int)this.m_flags & 32) != 0;
			}
			set
			{
				if (value)
				{
					this.m_flags = (short)((int)this.m_flags | 32);
					return;
				}
				// -33 is the complement of 32, so only the Saturated bit is cleared and the other
				// flags keep their values. Each setter below follows this pattern with its own
				// bit.
				this.m_flags = (short)((int)this.m_flags & -33);
			}
		}

		public bool Fragmented
		{
			get
			{
				return ((int)this.m_flags & 1) != 0;
			}
			set
			{
				if (value)
				{
					this.m_flags = (short)((int)this.m_flags | 1);
					return;
				}
				this.m_flags = (short)((int)this.m_flags & -2);
			}
		}

		public bool Merged
		{
			get
			{
				return ((int)this.m_flags & 2) != 0;
			}
			set
			{
				if (value)
				{
					this.m_flags = (short)((int)this.m_flags | 2);
					return;
				}
				this.m_flags = (short)((int)this.m_flags & -3);
			}
		}

		public bool Exception
		{
			get
			{
				return ((int)this.m_flags & 8) != 0;
			}
			set
			{
				if (value)
				{
					this.m_flags = (short)((int)this.m_flags | 8);
					return;
				}
				this.m_flags = (short)((int)this.m_flags & -9);
			}
		}

		public bool Reference
		{
			get
			{
				return ((int)this.m_flags & 4) != 0;
			}
			set
			{
				if (value)
				{
					this.m_flags = (short)((int)this.m_flags | 4);
					return;
				}
				this.m_flags = (short)((int)this.m_flags & -5);
			}
		}

		public bool Modified
		{
			get
			{
				return ((int)this.m_flags & 16) != 0;
			}
			set
			{
				if (value)
				{
					this.m_flags = (short)((int)this.m_flags | 16);
					return;
				}
				this.m_flags = (short)((int)this.m_flags & -17);
			}
		}

		public bool LockPeak
		{
			get
			{
				return ((int)this.m_flags & 64) != 0;
			}
			set
			{
				if (value)
				{
					this.m_flags = (short)((int)this.m_flags | 64);
					return;
				}
				this.m_flags = (short)((int)this.m_flags & -65);
			}
		}

		/// <summary>
		/// Both operators defer to Equals, so two points are equal only when all five fields match,
		/// including every flag bit.
		/// </summary>
		public static bool operator ==(DataPoint peaksPoint1, DataPoint peaksPoint2)
		{
			bool result = peaksPoint1.Equals(peaksPoint2);
			return result;
		}

		public override bool Equals(object obj)
		{
			bool result = false;
			if (obj is DataPoint)
			{
				DataPoint dataPoint = (DataPoint)obj;
				if (this.m_position == dataPoint.m_position && this.m_intensity == dataPoint.m_intensity && this.m_basePeakMass == dataPoint.m_basePeakMass && this.m_scanPosition == dataPoint.m_scanPosition && (int)this.m_flags == (int)dataPoint.m_flags)
				{
					result = true;
				}
			}
			return result;
		}

		public override int GetHashCode()
		{
			// Builds the hash from the fields joined without separators. For example, 1.5, 200, 0,
			// 3 and 0 give "1.5200030". Equal points give equal strings and so equal hashes.
			string value = string.Concat(new object[]
			{
				this.m_position,
				this.m_intensity,
				this.m_basePeakMass,
				this.m_scanPosition,
				this.m_flags
			});
			return value.GetHashCode();
		}

		public static bool operator !=(DataPoint peaksPoint1, DataPoint peaksPoint2)
		{
			bool result = !peaksPoint1.Equals(peaksPoint2);
			return result;
		}
	}
}
