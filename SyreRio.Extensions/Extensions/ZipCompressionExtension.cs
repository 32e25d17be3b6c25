/*
 * GZip compression in memory: every public method goes through one of the two private helpers, and
 * the string Unzip wraps its helper in Base64 and UTF-8 decoding. The string Zip returns raw GZip
 * bytes, not Base64, so a caller must Base64-encode them before handing them to the string Unzip.
 */
namespace SyreRio.Extensions.Extensions
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Text;

    using SyreRio.Extensions.Interfaces;

    internal class ZipCompressionExtension : IZipCompression
    {
        public byte[] Zip(string value)
        {
            return this.PrivateZip(Encoding.UTF8.GetBytes(value));
        }

        public byte[] Zip(byte[] value)
        {
            return this.PrivateZip(value);
        }

        public byte[] Unzip(byte[] value)
        {
            return this.PrivateUnzip(value);
        }

        public string Unzip(string value)
        {
            // Text that is not valid Base64 fails in Convert before the helper's try, so it throws
            // FormatException rather than the wrapped Exception.
            return Encoding.UTF8.GetString(this.PrivateUnzip(Convert.FromBase64String(value)));
        }

        private byte[] PrivateZip(byte[] value)
        {
            try
            {
                using (var memoryStream = new MemoryStream())
                {
                    using (var zipStream = new GZipStream(memoryStream, CompressionMode.Compress))
                    {
                        zipStream.Write(value, 0, value.Length);
                    }

                    // The array is read only after the inner using has disposed the GZip stream,
                    // which writes the last block and footer; ToArray still works on the
                    // MemoryStream once it is closed.
                    return memoryStream.ToArray();
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception in ZipCompressionExtension.Zip", e);
            }
        }

        private byte[] PrivateUnzip(byte[] value)
        {
            try
            {
                using (var zipStream = new GZipStream(new MemoryStream(value), CompressionMode.Decompress))
                using (var memoryStream = new MemoryStream())
                {
                    zipStream.CopyTo(memoryStream);

                    return memoryStream.ToArray();
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception in ZipCompressionExtension.Unzip", e);
            }
        }
    }
}
