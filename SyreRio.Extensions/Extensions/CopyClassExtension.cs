/*
 * Copies data from one object into a variable of type T, either by reflection property by property
 * or by a JSON round trip through Newtonsoft.Json. The public methods forward to private ones, and
 * CopyObject picks between the two ways from a CopyObjectMethod value. Both ways leave destObject
 * untouched when the source is null. Both wrap exceptions raised while reading or writing values
 * in an Exception whose InnerException is the cause.
 */
namespace SyreRio.Extensions.Extensions
{
    using System;
    using System.Reflection;
    using Newtonsoft.Json;
    using SyreRio.Extensions.Enums;

    using SyreRio.Extensions.Interfaces;

    internal class CopyClassExtension : ICopyClass
    {
        public void CopyObject_ByProperty<T>(object sourceObject, ref T destObject)
        {
            this.PrivateCopyObject_ByProperty<T>(sourceObject, ref destObject);
        }

        public void CopyObject_ByJson<T>(object sourceObject, ref T destObject)
        {
            this.PrivateCopyObject_ByJson<T>(sourceObject, ref destObject);
        }

        public void CopyObject<T>(object sourceObject, ref T destObject, CopyObjectMethod method)
        {
            this.PrivateCopyObject<T>(sourceObject, ref destObject, method);
        }

        private void PrivateCopyObject<T>(object sourceObject, ref T destObject, CopyObjectMethod method)
        {
            if (method == CopyObjectMethod.Json)
            {
                this.PrivateCopyObject_ByJson<T>(sourceObject, ref destObject);
            }
            else if (method == CopyObjectMethod.Property)
            {
                this.PrivateCopyObject_ByProperty<T>(sourceObject, ref destObject);
            }
            else
            {
                // Any enum value other than Json and Property ends here.
                throw new Exception("CopyClassExtension.CopyObject<T>(object sourceObject, ref T destObject, CopyObjectMethod method) - The programmer forgot to improve.");
            }
        }

        private void PrivateCopyObject_ByProperty<T>(object sourceObject, ref T destObject)
        {
            if(sourceObject == null)
            {
                return;
            }

            var sourceType = sourceObject.GetType();

            if (destObject == null)
            {
                // A null destination is replaced by a new T, which needs a public parameterless
                // constructor.
                destObject = Activator.CreateInstance<T>();
            }

            // Properties are looked up on the runtime type of the destination, which may be a
            // subclass of T.
            var destType = destObject.GetType();

            try
            {
                var sourcePropertyInfos = sourceType.GetProperties();

                foreach (var sourcePropertyInfo in sourcePropertyInfos)
                {
                    var destPropertyInfo = destType.GetProperty(sourcePropertyInfo.Name);

                    // Only a writable, unindexed property of a type that takes the source's value is copied.
                    if (destPropertyInfo != null && destPropertyInfo.CanWrite
                        && destPropertyInfo.GetIndexParameters().Length == 0 && sourcePropertyInfo.GetIndexParameters().Length == 0
                        && destPropertyInfo.PropertyType.IsAssignableFrom(sourcePropertyInfo.PropertyType))
                    {
                        // Values are copied as they are, so reference-typed properties end up
                        // shared between source and destination. An int source does not fill a
                        // long destination, since IsAssignableFrom does not cover that conversion.
                        destPropertyInfo.SetValue(destObject, sourcePropertyInfo.GetValue(sourceObject, null), null);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("CopyClassExtension by Reflections", e);
            }
        }

        private void PrivateCopyObject_ByJson<T>(object sourceObject, ref T destObject)
        {
            if (sourceObject == null)
            {
                return;
            }

            try
            {
                var serializeObject = JsonConvert.SerializeObject(sourceObject);
                // destObject is replaced by a new instance built from the JSON, so only members
                // the serializer writes and reads survive, and nested objects are copied rather
                // than shared.
                destObject = JsonConvert.DeserializeObject<T>(serializeObject);
            }
            catch (Exception e)
            {
                throw new Exception("CopyClassExtension by Json", e);
            }
        }
    }
}
