// Stand-in for the Unity engine: engine namespaces that the project imports but takes no type from.
namespace UnityEngine.Android { }
namespace UnityEngine.Assertions { }
namespace UnityEngine.Audio { }
namespace UnityEngine.Device { }
namespace UnityEngine.Serialization { }
namespace UnityEngine.XR { }
