/*
 * Logs every pointer down, up and click on this object through one shared method, and wires a
 * button that flips a local VR flag and passes it to the SDK's mode switch.
 */
using UnityEngine;
using LANMETO.Engine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EventCanvasScript : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{

    public Button SwitchBtn;
    bool isVR = true;
    public void OnPointerDown(PointerEventData eventData)
    {
        TestClick();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        TestClick();
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        TestClick();
    }
    // Start is called before the first frame update
    void Start()
    {
        SwitchBtn.onClick.AddListener(SwitchMode);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void TestClick()
    {
        Debug.LogError("====TestClickAction");
    }

    void SwitchMode()
    {
        Debug.LogError("Rowan====Switch");
        // The flag starts true, so the first press requests non-VR mode and each later press
        // alternates.
        isVR = !isVR;
        LanmetoManager.SDK.SwitchMode(isVR);
    }
}
