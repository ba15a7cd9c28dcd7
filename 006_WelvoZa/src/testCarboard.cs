/*
 * Makes its Button a VR switch: a click sets the main scene manager's mode, then switches the
 * native cardboard view to VR in landscape-left.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestCarboard : MonoBehaviour
{
    private Button button;
    // Start is called before the first frame update
    void Start()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(ChangeCarboard);
    }

    private void ChangeCarboard()
    {
        IxvoRa.Class.SingletonSuperMono<MainScenceModeManager>.Instance.SwitchMode(true);
        MGCardBoardNative.ChangeToVRMode(ScreenOrientation.LandscapeLeft);
    }
}
