/*
 * Turns any value into a Base64 string of its UTF-8 JSON text and back, using Newtonsoft.Json. The
 * public methods only forward to private ones, which wrap any failure in an Exception carrying the
 * original as InnerException.
 */
namespace SyreRio.Extensions.Extensions
{
    using System;
    using System.Text;
    using Newtonsoft.Json;

    using SyreRio.Extensions.Interfaces;

    internal class BinarySerializationExtension : IBinarySerialization
    {
        public TData DeserializeFromString<TData>(string value)
        {
            return this.PrivateDeserializeFromString<TData>(value);
        }

        public string SerializeToString<TData>(TData value)
        {
            return this.PrivateSerializeToString<TData>(value);
        }

        private TData PrivateDeserializeFromString<TData>(string value)
        {
            try
            {
                // A string that is not valid Base64, including null, fails here and is rethrown
                // wrapped.
                var json = Encoding.UTF8.GetString(Convert.FromBase64String(value));

                return JsonConvert.DeserializeObject<TData>(json);
            }
            catch(Exception e)
            {
                throw new Exception("Exception in BinarySerializationExtension.DeserializeFromString<TData>(string settings)", e);
            }
        }

        private string PrivateSerializeToString<TData>(TData value)
        {
            try
            {
                var json = JsonConvert.SerializeObject(value);

                // For the int 5 the JSON is "5", whose single UTF-8 byte encodes as "NQ==".
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
            }
            catch (Exception e)
            {
                throw new Exception("Exception in BinarySerializationExtension.SerializeToString<TData>(TData settings)", e);
            }
        }
    }
}
