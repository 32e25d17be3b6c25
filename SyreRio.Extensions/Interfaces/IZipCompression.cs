namespace SyreRio.Extensions.Interfaces
{
    /// <summary>
    /// Interface IZipCompression
    /// </summary>
    public interface IZipCompression
    {
        /// <summary>
        /// Zips the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Byte[].</returns>
        byte[] Zip(string value);

        /// <summary>
        /// Zips the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Byte[].</returns>
        byte[] Zip(byte[] value);

        /// <summary>
        /// UnZips the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.Byte[].</returns>
        byte[] Unzip(byte[] value);

        /// <summary>
        /// UnZips the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        string Unzip(string value);
    }
}
