namespace SyreRio.Extensions.Interfaces
{
    /// <summary>
    /// Interface INumeric
    /// </summary>
    public interface INumeric
    {
        /// <summary>
        /// Converts to int.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Int32.</returns>
        int ConvertToInt(string value);

        /// <summary>
        /// Converts to int16.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Int16.</returns>
        short ConvertToInt16(string value);

        /// <summary>
        /// Converts to int32.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Int32.</returns>
        int ConvertToInt32(string value);

        /// <summary>
        /// Converts to int64.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Int64.</returns>
        long ConvertToInt64(string value);

        /// <summary>
        /// Converts to uint.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.UInt32.</returns>
        uint ConvertToUInt(string value);

        /// <summary>
        /// Converts to uint16.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.UInt16.</returns>
        ushort ConvertToUInt16(string value);

        /// <summary>
        /// Converts to uint32.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.UInt32.</returns>
        uint ConvertToUInt32(string value);

        /// <summary>
        /// Converts to uint64.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.UInt64.</returns>
        ulong ConvertToUInt64(string value);

        /// <summary>
        /// Converts to byte.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Byte.</returns>
        byte ConvertToByte(string value);

        /// <summary>
        /// Converts to sbyte.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.SByte.</returns>
        sbyte ConvertToSByte(string value);

        /// <summary>
        /// Converts to short.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Int16.</returns>
        short ConvertToShort(string value);

        /// <summary>
        /// Converts to ushort.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.UInt16.</returns>
        ushort ConvertToUShort(string value);

        /// <summary>
        /// Converts to long.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Int64.</returns>
        long ConvertToLong(string value);

        /// <summary>
        /// Converts to ulong.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.UInt64.</returns>
        ulong ConvertToULong(string value);

        /// <summary>
        /// Converts to decimal.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Decimal.</returns>
        decimal ConvertToDecimal(string value);

        /// <summary>
        /// Converts to double.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Double.</returns>
        double ConvertToDouble(string value);

        /// <summary>
        /// Converts to float.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Single.</returns>
        float ConvertToFloat(string value);
    }
}
