/*
 * Implements INumeric by handing each call to one private NumericConverter, so every method prints
 * a message and returns zero when the text cannot be parsed. The class and constructor are
 * internal, so outside this assembly it is reached through INumeric, for example
 * SyreRioExtensions.Numeric.
 */
namespace SyreRio.Extensions.Extensions
{
    using SyreRio.Extensions.Converters;

    using SyreRio.Extensions.Interfaces;

    internal class NumericExtension : INumeric
    {
        /// <summary>
        /// The converter holds no state, so one instance serves every call.
        /// </summary>
        readonly NumericConverter numericConverter;

        internal NumericExtension() 
        {
            this.numericConverter = new NumericConverter();
        }

        /// <summary>
        /// "256" returns 0 here because it overflows a byte.
        /// </summary>
        public byte ConvertToByte(string value)
        {
            return this.numericConverter.ConvertToByte(value);
        }

        public decimal ConvertToDecimal(string value)
        {
            return this.numericConverter.ConvertToDecimal(value);
        }

        /// <summary>
        /// The result depends on the current culture's separators, as the converter calls
        /// double.Parse without a format provider.
        /// </summary>
        public double ConvertToDouble(string value)
        {
            return this.numericConverter.ConvertToDouble(value);
        }

        public float ConvertToFloat(string value)
        {
            return this.numericConverter.ConvertToFloat(value);
        }

        /// <summary>
        /// ConvertToInt and ConvertToInt32 reach separate converter methods that both call
        /// int.Parse, so they return the same value. The Int16/Short, Int64/Long, UInt/UInt32,
        /// UInt16/UShort and UInt64/ULong pairs match the same way.
        /// </summary>
        public int ConvertToInt(string value)
        {
            return this.numericConverter.ConvertToInt(value);
        }

        public short ConvertToInt16(string value)
        {
            return this.numericConverter.ConvertToInt16(value);
        }

        public int ConvertToInt32(string value)
        {
            return this.numericConverter.ConvertToInt32(value);
        }

        public long ConvertToInt64(string value)
        {
            return this.numericConverter.ConvertToInt64(value);
        }

        public long ConvertToLong(string value)
        {
            return this.numericConverter.ConvertToLong(value);
        }

        public sbyte ConvertToSByte(string value)
        {
            return this.numericConverter.ConvertToSByte(value);
        }

        public short ConvertToShort(string value)
        {
            return this.numericConverter.ConvertToShort(value);
        }

        public uint ConvertToUInt(string value)
        {
            return this.numericConverter.ConvertToUInt(value);
        }

        public ushort ConvertToUInt16(string value)
        {
            return this.numericConverter.ConvertToUInt16(value);
        }

        public uint ConvertToUInt32(string value)
        {
            return this.numericConverter.ConvertToUInt32(value);
        }

        public ulong ConvertToUInt64(string value)
        {
            return this.numericConverter.ConvertToUInt64(value);
        }

        public ulong ConvertToULong(string value)
        {
            return this.numericConverter.ConvertToULong(value);
        }

        public ushort ConvertToUShort(string value)
        {
            return this.numericConverter.ConvertToUShort(value);
        }
    }
}
