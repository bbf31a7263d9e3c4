/*
 * Holds one peak: its position, intensity, base peak mass and scan position, plus seven on/off
 * labels packed into one short. Each boolean property reads or writes a single bit of that short.
 * Flags exposes the whole short at once. Equality compares all five stored fields exactly. The
 * hash code is built from the text of those same five fields.
 */
namespace BrimerelFisher.Foundation.Data
{
	/// <summary>
	/// Value type, so assignment and passing copy every field. The seven peak flags share m_flags
	/// as bits 1, 2, 4, 8, 16, 32 and 64, named by the mask constants.
	/// </summary>
	public struct DataPoint
	{
		/// <summary>
		/// Each mask is a single bit, so the labels combine by addition. For example, Fragmented
		/// plus Saturated gives m_flags 1 + 32 = 33.
		/// </summary>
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

		/// <summary>
		/// Only bits 1 to 64 have named properties. Any other bits put here through the Flags
		/// setter are kept and count in equality, but no property reads them.
		/// </summary>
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

		/// <summary>
		/// Writing Flags replaces all seven labels in one step. For example, setting it to 0 clears
		/// every label, and setting it to 36 leaves only Reference and Saturated on.
		/// </summary>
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
				// The getter tests only its own bit. For example, m_flags 36 (4 + 32) reads true
				// here and false for Merged.
				return (this.m_flags & LabelSaturatedMask) != 0;
			}
			set
			{
				if (value)
				{
					// OR turns on only this bit, and setting an already set bit changes nothing.
					// The cast is needed because combining two shorts yields an int.
					this.m_flags = (short)(this.m_flags | LabelSaturatedMask);
					return;
				}
				// The complement of the mask clears only the Saturated bit, so the other flags keep
				// their values. Each setter below follows this pattern with its own bit.
				this.m_flags = (short)(this.m_flags & ~LabelSaturatedMask);
			}
		}

		public bool Fragmented
		{
			get
			{
				return (this.m_flags & LabelFragmentedMask) != 0;
			}
			set
			{
				if (value)
				{
					this.m_flags = (short)(this.m_flags | LabelFragmentedMask);
					return;
				}
				this.m_flags = (short)(this.m_flags & ~LabelFragmentedMask);
			}
		}

		public bool Merged
		{
			get
			{
				return (this.m_flags & LabelMergedMask) != 0;
			}
			set
			{
				if (value)
				{
					this.m_flags = (short)(this.m_flags | LabelMergedMask);
					return;
				}
				this.m_flags = (short)(this.m_flags & ~LabelMergedMask);
			}
		}

		public bool Exception
		{
			get
			{
				return (this.m_flags & LabelExceptionMask) != 0;
			}
			set
			{
				if (value)
				{
					this.m_flags = (short)(this.m_flags | LabelExceptionMask);
					return;
				}
				this.m_flags = (short)(this.m_flags & ~LabelExceptionMask);
			}
		}

		public bool Reference
		{
			get
			{
				return (this.m_flags & LabelReferenceMask) != 0;
			}
			set
			{
				if (value)
				{
					this.m_flags = (short)(this.m_flags | LabelReferenceMask);
					return;
				}
				this.m_flags = (short)(this.m_flags & ~LabelReferenceMask);
			}
		}

		public bool Modified
		{
			get
			{
				return (this.m_flags & LabelModifiedMask) != 0;
			}
			set
			{
				if (value)
				{
					this.m_flags = (short)(this.m_flags | LabelModifiedMask);
					return;
				}
				this.m_flags = (short)(this.m_flags & ~LabelModifiedMask);
			}
		}

		public bool LockPeak
		{
			get
			{
				return (this.m_flags & LabelLockPeakMask) != 0;
			}
			set
			{
				if (value)
				{
					this.m_flags = (short)(this.m_flags | LabelLockPeakMask);
					return;
				}
				this.m_flags = (short)(this.m_flags & ~LabelLockPeakMask);
			}
		}

		/// <summary>
		/// Passes the second operand to Equals(object), which boxes it and unboxes it again before
		/// comparing the fields.
		/// </summary>
		public static bool operator ==(DataPoint peaksPoint1, DataPoint peaksPoint2)
		{
			return peaksPoint1.Equals(peaksPoint2);
		}

		public override bool Equals(object obj)
		{
			bool result = false;
			if (obj is DataPoint)
			{
				DataPoint dataPoint = (DataPoint)obj;
				// The doubles are compared with no tolerance. For example, positions 100.0 and
				// 100.0000001 make the two points unequal.
				if (this.m_position == dataPoint.m_position && this.m_intensity == dataPoint.m_intensity && this.m_basePeakMass == dataPoint.m_basePeakMass && this.m_scanPosition == dataPoint.m_scanPosition && this.m_flags == dataPoint.m_flags)
				{
					result = true;
				}
			}
			return result;
		}

		public override int GetHashCode()
		{
			// The five values are turned into text and joined with no separator, so each call
			// allocates a new string before hashing it.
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
			// Defined as the negation of Equals, so exactly one of == and != is true for any pair.
			return !peaksPoint1.Equals(peaksPoint2);
		}
	}
}
