using UnityEngine;

namespace IxvoRa.Class
{
    /// <summary>
    /// A singleton MonoBehaviour that makes its own holder object when none is in the scene, and
    /// keeps it across scene loads.
    /// </summary>
    public abstract class SingletonSuperMono<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>() ?? Create();
                }
                return instance;
            }
        }

        /// <summary>
        /// Creates the object that holds T and keeps it.
        /// </summary>
        public static T Create()
        {
            if (instance == null)
            {
                GameObject holder = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<T>();
            }
            return instance;
        }
    }
}
