/*
 * Lazily creates one shared instance of a plain class the first time Instance is read.
 * Double-checked locking on a static object makes concurrent first reads build only one object.
 */
using System;

/**
 *	TIP:THIS CLASS NEED HAS A DEFALUT CTOR 
 * */

namespace Singleton
{
    /// <summary>
    /// Singleton 只能实现全局，不能实现表单。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class Singleton<T> where T :Singleton<T>, new()
    {
        private static readonly Object threadLockObj = new Object();

        private static T instance = default(T);
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (threadLockObj)
                    {
                        // Checked again inside the lock because another thread may have created
                        // the instance while this one waited for it.
                        if (instance == null)
                        {
                            instance = new T();
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// The base constructor is protected, but new T() needs T itself to have a public
        /// parameterless constructor.
        /// </summary>
        protected Singleton()
        {
        }
    }
}
