namespace SyreRio.Extensions.Interfaces
{
    /// <summary>
    /// Interface IBinarySerialization
    /// </summary>
    public interface IBinarySerialization
    {
        /// <summary>
        /// Deserializes from string.
        /// </summary>
        /// <typeparam name="TData">The type of the t data.</typeparam>
        /// <param name="value">The value.</param>
        /// <returns>TData.</returns>
        TData DeserializeFromString<TData>(string value);

        /// <summary>
        /// Serializes to string.
        /// </summary>
        /// <typeparam name="TData">The type of the t data.</typeparam>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        string SerializeToString<TData>(TData value);
    }
}
