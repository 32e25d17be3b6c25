namespace SyreRio.Extensions.Interfaces
{
    /// <summary>
    /// Interface ISyreRioExtensions
    /// </summary>
    public interface ISyreRioExtensions
    {
        /// <summary>
        /// Gets the copy class.
        /// </summary>
        /// <value>The copy class.</value>
        ICopyClass CopyClass { get; }

        /// <summary>
        /// Gets the cryptography simple.
        /// </summary>
        /// <value>The cryptography simple.</value>
        ICryptographySimple CryptographySimple { get; }

        /// <summary>
        /// Gets the zip compression.
        /// </summary>
        /// <value>The zip compression.</value>
        IZipCompression ZipCompression { get; }

        /// <summary>
        /// Gets the binary serializer.
        /// </summary>
        /// <value>The binary serializer.</value>
        IBinarySerialization BinarySerializer { get; }

        /// <summary>
        /// Gets the numeric.
        /// </summary>
        /// <value>The numeric.</value>
        INumeric Numeric { get; }

        /// <summary>
        /// Gets the windows CMD.
        /// </summary>
        /// <value>The windows CMD.</value>
        IWindowsCMD WindowsCMD { get; }
    }
}
