/*
 * Makes this object follow the SDK's head transform each frame once Init has fetched it; before
 * that, or while it is null, nothing moves.
 */
using UnityEngine;
using IxvoRa.Class;

public class VirtualHead : MonoBehaviour
{
    Transform headTransform;
    public void Init()
    {
        headTransform = Singleton<SDKEnvironment>.Instance.GetHeadEnvironment().GetHeadTransform();
    }

    void Update()
    {
        if (headTransform != null)
        {
            transform.position = headTransform.position;
            transform.rotation = headTransform.rotation;
        }
    }
}
