/*
 * Single shared entry point that creates one instance of each helper when the singleton is first
 * reached. It hands them out both as public fields and through ISyreRioExtensions.
 */
using SyreRio.Extensions.Extensions;

using SyreRio.Extensions.Interfaces;

namespace SyreRio.Extensions
{
    public class SyreRioExtensions : SingletonExtension<SyreRioExtensions>, ISyreRioExtensions
    {
        public readonly ICopyClass CopyClass;

        public readonly ICryptographySimple CryptographySimple;

        public readonly IZipCompression ZipCompression;

        public readonly IBinarySerialization BinarySerializer;

        public readonly INumeric Numeric;

        public readonly IWindowsCMD WindowsCMD;

        ICopyClass ISyreRioExtensions.CopyClass => CopyClass;

        ICryptographySimple ISyreRioExtensions.CryptographySimple => CryptographySimple;

        IZipCompression ISyreRioExtensions.ZipCompression => ZipCompression;

        IBinarySerialization ISyreRioExtensions.BinarySerializer => BinarySerializer;

        INumeric ISyreRioExtensions.Numeric => Numeric;

        IWindowsCMD ISyreRioExtensions.WindowsCMD => WindowsCMD;

        /// <summary>
        /// Must remain the only constructor, private and without parameters, or SingletonExtension
        /// throws InvalidOperationException when Instance is first read.
        /// </summary>
        private SyreRioExtensions()
        {
            this.CopyClass = new CopyClassExtension();

            // Built with the parameterless constructor, so Init must be called on it before
            // Encrypt works.
            this.CryptographySimple = new CryptographySimpleExtension();

            this.ZipCompression = new ZipCompressionExtension();

            this.BinarySerializer = new BinarySerializationExtension();

            this.Numeric = new NumericExtension();

            this.WindowsCMD = new WindowsCMDExtension();
        }
    }
}
