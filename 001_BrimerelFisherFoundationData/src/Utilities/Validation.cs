using System;

namespace BrimerelFisher.Foundation.Utilities
{
    /// <summary>
    /// Argument checks shared by the Data and Acquisition classes.
    /// </summary>
    public static class Validation
    {
        /// <summary>
        /// Throws ArgumentNullException when <paramref name="value"/> is null.
        /// </summary>
        public static void CheckNull(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when <paramref name="value"/> is not a declared
        /// member of <paramref name="enumType"/>, such as an integer cast to it.
        /// </summary>
        public static void CheckEnum(object value, Type enumType)
        {
            if (!Enum.IsDefined(enumType, value))
            {
                throw new ArgumentOutOfRangeException("value", value, enumType.Name);
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when <paramref name="value"/> is below
        /// <paramref name="lowerBound"/>.
        /// </summary>
        public static void CheckLowerBound(double value, double lowerBound)
        {
            if (value < lowerBound)
            {
                throw new ArgumentOutOfRangeException("value", value, "Below " + lowerBound);
            }
        }
    }
}
