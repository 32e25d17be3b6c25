namespace SyreRio.Extensions.Interfaces
{
    public interface ISyreRioExtensions
    {
        ICopyClass CopyClass { get; }

        ICryptographySimple CryptographySimple { get; }

        IZipCompression ZipCompression { get; }

        IBinarySerialization BinarySerializer { get; }

        INumeric Numeric { get; }
        IWindowsCMD WindowsCMD { get; }
    }
}
