using System;

namespace WELNEVEL.SystemEx
{
    /// <summary>
    /// Base class that gives one lazily created instance of T per type.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static readonly Lazy<T> _instance = new Lazy<T>(() => new T(), true);

        /// <summary>
        /// Returns the single instance of T, created on first access in a thread-safe way
        /// </summary>
        public static T Instance
        {
            get { return _instance.Value; }
        }
    }
}
