/*
 * Each frame, when the first touch begins or moves where EventSystem reports no UI object,
 * deactivates its own GameObject, which also stops these checks. Touches over UI leave it active.
 */
using LorroLin;
using UnityEngine;
using UnityEngine.EventSystems;

public class MobileDetectionObject : MonoBehaviour
{
    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                MGPLogger.LogInfo("手指触摸");
                int Touchid = Input.GetTouch(0).fingerId;
                if (!EventSystem.current.IsPointerOverGameObject(Touchid))
                {
                    MGPLogger.LogInfo("点击不是当前UI");
                    gameObject.SetActive(false);
                }
                else
                {
                    MGPLogger.LogInfo("点击是当前UI");
                }
            }
        }
    }
    
}
