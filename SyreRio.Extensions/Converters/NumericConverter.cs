/*
 * Turns strings into numbers with the framework Parse methods and never lets a parse error escape.
 * Any exception, whether from a null, malformed or out-of-range string, is written to the console
 * and the method returns zero, so callers cannot tell a failed parse from the text "0". Several
 * methods are pairs under two names that call the same Parse, such as ConvertToInt and
 * ConvertToInt32, or ConvertToShort and ConvertToInt16. Parsing uses the current culture, so the
 * decimal and group separators depend on the device settings.
 */
namespace SyreRio.Extensions.Converters
{
    using System;

    internal class NumericConverter
    {
        /// <summary>
        /// float.Parse accepts a decimal point and group separators; "1.5" gives 1.5 where the
        /// culture's decimal separator is a dot, but a comma-decimal culture does not read the dot
        /// as a decimal point.
        /// </summary>
        internal float ConvertToFloat(string value)
        {
            try
            {
                // Null input raises ArgumentNullException inside the try, so null also ends as 0.
                return float.Parse(value);
            }
            catch
            {
                // Console.Write adds no line break, so consecutive failure messages run together
                // on one line.
                Console.Write("NumericConverter.ConvertToFloat(string value) has Exception. You parse value: " + value);
                return 0.0f;
            }
        }

        /// <summary>
        /// int.Parse allows only an optional sign and surrounding white space: "1.5" and "1,000"
        /// both throw FormatException and yield 0.
        /// </summary>
        internal int ConvertToInt(string value)
        {
            try
            {
                return int.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToInt(string value) has Exception. You parse value: " + value);
                return 0;
            }
        }

        internal short ConvertToInt16(string value)
        {
            try
            {
                // short spans -32768 to 32767, so "40000" overflows and returns 0.
                return short.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToInt16(string value) has Exception. You parse value: " + value);
                return 0;
            }
        }

        internal int ConvertToInt32(string value)
        {
            try
            {
                return int.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToInt32(string value) has Exception. You parse value: " + value);
                return 0;
            }
        }

        /// <summary>
        /// long.Parse reads the full 64-bit range, so "3000000000", which overflows ConvertToInt,
        /// parses here.
        /// </summary>
        internal long ConvertToInt64(string value)
        {
            try
            {
                return long.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToInt64(string value) has Exception. You parse value: " + value);
                return 0;
            }
        }

        internal long ConvertToLong(string value)
        {
            try
            {
                return long.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToLong(string value) has Exception. You parse value: " + value);
                return 0;
            }
        }

        /// <summary>
        /// decimal.Parse accepts group separators and a decimal point, so "1,000.50" gives 1000.50
        /// in a culture using those separators.
        /// </summary>
        internal decimal ConvertToDecimal(string value)
        {
            try
            {
                return decimal.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToDecimal(string value) has Exception. You parse value: " + value);
                return decimal.Zero;
            }
        }

        /// <summary>
        /// "-1" throws OverflowException for an unsigned type, so the result is 0.
        /// </summary>
        internal uint ConvertToUInt(string value)
        {
            try
            {
                return uint.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToUInt(string value) has Exception. You parse value: " + value);
                return 0;
            }
        }

        /// <summary>
        /// ushort spans 0 to 65535, so "70000" returns 0.
        /// </summary>
        internal ushort ConvertToUInt16(string value)
        {
            try
            {
                return ushort.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToUInt16(string value) has Exception. You parse value: " + value);
                return 0;
            }
        }

        internal uint ConvertToUInt32(string value)
        {
            try
            {
                return uint.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToUInt32(string value) has Exception. You parse value: " + value);
                return 0;
            }
        }

        internal ulong ConvertToUInt64(string value)
        {
            try
            {
                return ulong.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToUInt64(string value) has Exception. You parse value: " + value);
                return 0;
            }
        }

        /// <summary>
        /// sbyte covers -128 to 127, so "128" overflows and returns 0.
        /// </summary>
        internal sbyte ConvertToSByte(string value)
        {
            try
            {
                return sbyte.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToSByte(string value) has Exception. You parse value: " + value);
                return 0;
            }
        }

        /// <summary>
        /// A byte holds 0 to 255, so "256" overflows and returns 0, the same result as for "0".
        /// </summary>
        internal byte ConvertToByte(string value)
        {
            try
            {
                return byte.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToByte(string value) has Exception. You parse value: " + value);
                return 0;
            }
        }

        internal short ConvertToShort(string value)
        {
            try
            {
                return short.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToShort(string value) has Exception. You parse value: " + value);
                return 0;
            }
        }

        internal ushort ConvertToUShort(string value)
        {
            try
            {
                return ushort.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToUShort(string value) has Exception. You parse value: " + value);
                return 0;
            }
        }

        internal ulong ConvertToULong(string value)
        {
            try
            {
                return ulong.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToULong(string value) has Exception. You parse value: " + value);
                return 0;
            }
        }

        /// <summary>
        /// double.Parse also reads exponent forms such as "1e3", giving 1000.
        /// </summary>
        internal double ConvertToDouble(string value)
        {
            try
            {
                return double.Parse(value);
            }
            catch
            {
                Console.Write("NumericConverter.ConvertToDouble(string value) has Exception. You parse value: " + value);
                return 0.0;
            }
        }
    }
}
