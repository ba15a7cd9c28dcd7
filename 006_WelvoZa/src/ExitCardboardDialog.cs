/*
 * Dialog that, once shown, leaves VR either when its button is clicked or automatically after 4
 * seconds, whichever comes first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitCardboardDialog : MonoBehaviour
{
    public Button exitVRBtn;

    public void OnDialogShow()
    {
        gameObject.SetActive(true);
        exitVRBtn.onClick.AddListener(OnExitCardBoardAction);
        Invoke("OnExitCardBoardAction", 4f);
    }
    public void OnDialogHide()
    {
        gameObject.SetActive(false);
        exitVRBtn.onClick.RemoveListener(OnExitCardBoardAction);
    }


    private void OnExitCardBoardAction()
    {
        // The delayed Invoke still fires after a click or hide, and this check turns that second
        // call into a no-op.
        if (gameObject.activeSelf == false)
            return;

        OnDialogHide();
        MainScenceModeManager.Instance.HomeEnter = false;
        MainScenceModeManager.Instance.MovieEnter = false;

        MGCardBoardNative.BackAction();
    }

}
