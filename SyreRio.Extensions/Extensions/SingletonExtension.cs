/*
 * Gives each subclass T one lazily created instance, built by reflection through T's single
 * private parameterless constructor. Instance, Initializer and InitializerAsync all force creation
 * through the same Lazy.
 */
namespace SyreRio.Extensions.Extensions
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;

    public abstract class SingletonExtension<T> where T : SingletonExtension<T>
    {
        public static T Instance => _instance.Value;

        /// <summary>
        /// Each closed type SingletonExtension&lt;T&gt; has its own copy of these statics.
        /// </summary>
        private static bool IsInstance = false;
        /// <summary>
        /// Lazy's default mode lets only one thread run this factory; an exception it throws is
        /// cached and rethrown on every later access.
        /// </summary>
        private static readonly Lazy<T> _instance = new Lazy<T>(() =>
        {
            var type = typeof(T);
            var constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            if (constructors.Count() != 1)
            {
                throw new InvalidOperationException(string.Format("Type {0} must have exactly one constructor.", typeof(T)));
            }

            var constructor = constructors.SingleOrDefault(c => c.GetParameters().Count() == 0 && c.IsPrivate);

            if (constructor == null)
            {
                throw new InvalidOperationException(string.Format("The constructor for {0} must be private and take no parameters.", typeof(T)));
            }

            SingletonExtension<T>.IsInstance = true;

            return (T)constructor.Invoke(null);
        });

        public static void Initializer()
        {
            if (!_instance.IsValueCreated)
            {
                var init = _instance.Value;
            }
        }

        /// <summary>
        /// Contains no await, so it completes synchronously and returns whether the factory reached
        /// the point of setting IsInstance.
        /// </summary>
        public static async Task<bool> InitializerAsync()
        {
            if (!_instance.IsValueCreated)
            {
                var init = _instance.Value;
            }

            return SingletonExtension<T>.IsInstance;
        }

        protected SingletonExtension()
        {

        }
    }
}
