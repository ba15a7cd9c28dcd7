using UnityEngine;

/**
 *	TIP:THIS CLASS NEED HAS A DEFALUT CTOR 
 * */

/// <summary>
/// Singleton 只能实现全局，不能实现表单。
/// FindObjectOfType 添了实现表单功能，但时访问这个属性的时候第一次创建实例，第一次访问的之后的 Instance 都只是实现访问权。也算实现了表单扥功能。
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class SingletonMono<T> : MonoBehaviour where T: SingletonMono<T>
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                // This only finds an active object that already exists and never creates one, so
                // Instance stays null until such an object is in the scene.
                instance = GameObject.FindObjectOfType<T>();

                if (instance != null)
                {
                    //TIP:NEED KEEP THIS ORDER 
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
