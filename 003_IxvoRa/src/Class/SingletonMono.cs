/*
 * Finds an existing T in the loaded scenes the first time Instance is read, and calls its Init
 * when found. It never creates one, so while no T exists Instance returns null and searches again
 * on every read.
 */
using UnityEngine;

using IxvoRa.Class;

namespace IxvoRa.Class
{
    /// <summary>
    /// 基于Generics的自动初始化单例模式
    /// </summary>
    /// <typeparam name="T">继承SingletonMono的派生类</typeparam>
    public abstract class SingletonMono<T> : MonoBehaviour where T : SingletonMono<T>
    {
        /// <summary>
        /// 作为单例的实例
        /// 如果不存在于Awake Mono消息调取阶段，则调用自身Init，进行实例初始化
        /// </summary>
        private static T instance = null;

        /// <summary>
        /// 获取单例类T的实例
        /// </summary>
        public static T Instance
        {
            get
            {
                // Unity's overloaded == makes a destroyed instance equal null. After destruction a
                // new search runs, and Init is called again on whatever it finds.
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance != null)
                    {
                        instance.Init();
                    }
                }
                return instance;
            }
        }

        protected virtual void Init()
        {
        }
    }
}
