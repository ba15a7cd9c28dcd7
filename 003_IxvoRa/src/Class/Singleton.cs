/*
 * Creates one T per closed generic type when Instance is first read, through the nested class's
 * static initializer, which the runtime runs exactly once.
 */
using UnityEngine;

namespace IxvoRa.Class
{
    public abstract class Singleton<T> where T : Singleton<T>, new()
    {
        private class Nested
        {
            static Nested() { }
            internal static readonly T instance = new T();
        }

        public static T Instance
        {
            get { return Nested.instance; }
        }

        protected Singleton() { }
    }
}
