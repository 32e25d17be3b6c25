namespace SyreRio.Extensions.Interfaces
{
    using SyreRio.Extensions.Enums;

    /// <summary>
    /// Interface ICopyClass
    /// </summary>
    public interface ICopyClass
    {
        /// <summary>
        /// Copies the object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourceObject">The source object.</param>
        /// <param name="destObject">The dest object.</param>
        /// <param name="method">The method.</param>
        void CopyObject<T>(object sourceObject, ref T destObject, CopyObjectMethod method);

        /// <summary>
        /// Copies the object by property.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourceObject">The source object.</param>
        /// <param name="destObject">The dest object.</param>
        void CopyObject_ByProperty<T>(object sourceObject, ref T destObject);

        /// <summary>
        /// Copies the object by json.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sourceObject">The source object.</param>
        /// <param name="destObject">The dest object.</param>
        void CopyObject_ByJson<T>(object sourceObject, ref T destObject);
    }
}
