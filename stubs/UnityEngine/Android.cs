// Stand-in for the Android bridge: calls return default values and never reach a device; a call that
// returns a Java object gives a blank stand-in object, so calls can be chained on it. The downloader class has a
// working replacement (Mp4Downloader.cs); the play-URL signer answers blank fields; the disk-space calls answer the real space of GAME_DATA's disk.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }
        public string ClassName { get; }
        public void Call(string methodName, params object[] args) { }
        // The play-URL signer's Encrypt answers blank fields (user agent, timestamp 0, salt, sign): nothing is signed.
        public T Call<T>(string methodName, params object[] args) => methodName == "Encrypt" ? (T)(object)new[] { "", "0", "", "" } : Blank<T>(methodName);
        public void CallStatic(string methodName, params object[] args) => CallStatic<object>(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (ClassName == Mp4Downloader.ClassName) return (T)(Mp4Downloader.CallStatic(methodName, args) ?? default(T));
            if (methodName == "GetFreeDiskSpace" || methodName == "GetTotalDiskSpace")
            {
                var disk = new DriveInfo(Path.GetFullPath(Application.persistentDataPath));
                return (T)(object)(methodName == "GetFreeDiskSpace" ? disk.AvailableFreeSpace : disk.TotalSize);
            }
            return Blank<T>(methodName);
        }
        public T Get<T>(string fieldName) => Blank<T>(fieldName);
        public void Set<T>(string fieldName, T value) { }
        public T GetStatic<T>(string fieldName) => Blank<T>(fieldName);
        private static T Blank<T>(string name) =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name) :
            typeof(T) == typeof(AndroidJavaClass) ? (T)(object)new AndroidJavaClass(name) : default;
        public void SetStatic<T>(string fieldName, T value) { }
        public IntPtr GetRawObject() => IntPtr.Zero;
        public IntPtr GetRawClass() => IntPtr.Zero;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
        public AndroidJavaProxy(AndroidJavaClass javaInterface) : this(javaInterface?.ClassName) { }
        // As Unity's: a call from Java runs the C# method of that name and argument count, public or not.
        public virtual AndroidJavaObject Invoke(string methodName, object[] args) =>
            GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (args?.Length ?? 0))?.Invoke(this, args) as AndroidJavaObject;
    }

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    public struct jvalue
    {
        [System.Runtime.InteropServices.FieldOffset(0)] public bool z;
        [System.Runtime.InteropServices.FieldOffset(0)] public int i;
        [System.Runtime.InteropServices.FieldOffset(0)] public long j;
        [System.Runtime.InteropServices.FieldOffset(0)] public IntPtr l;
    }

    public static class AndroidJNI
    {
        public static int AttachCurrentThread() => 0;
        public static int DetachCurrentThread() => 0;
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) => IntPtr.Zero;
    }

    public static class AndroidJNIHelper
    {
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) => IntPtr.Zero;
        public static jvalue[] CreateJNIArgArray(object[] args) => new jvalue[args?.Length ?? 0];
        public static void DeleteJNIArgArray(object[] args, jvalue[] jniArgs) { }
    }
}
