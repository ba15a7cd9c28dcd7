// Stand-in for the Unity engine: attributes for the AOT (iOS) bridge; markers only.
using System;

namespace AOT
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { this.type = type; }
        public Type type { get; }
    }
}
