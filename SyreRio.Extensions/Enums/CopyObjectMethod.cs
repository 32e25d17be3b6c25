namespace SyreRio.Extensions.Enums
{
    /// <summary>
    /// Enum CopyObjectMethod
    /// </summary>
    public enum CopyObjectMethod
    {
        /// <summary>
        /// The property
        /// </summary>
        Property,

        /// <summary>
        /// The json
        /// </summary>
        Json
    }
}
