/*
 * Controls a launcher button with two pop-out buttons: the pop-outs start hidden, a click on the
 * main button toggles them together, choosing the immerse entry highlights the launcher button and
 * folds them away, and a confirm click on empty space also folds them.
 */
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class CloudOnSchoolBtnControll : MonoBehaviour
{
    public CloudOnSchoolLau cloudOnSchoolButtonLau;
    public GameObject cloudOnSchoolButtonApp;
    public EventSystemCloudInteractive interactiveSchoolBtn;
    public EventSystemCloudImmerse immerseExpoBtn;

    void Start ()
    {
        cloudOnSchoolButtonLau.ChangeButtonShowType (ButtonShowType.Hide);
        interactiveSchoolBtn.ChangeButtonShowType (ButtonShowType.Hide);
        immerseExpoBtn.ChangeButtonShowType (ButtonShowType.Hide);

        cloudOnSchoolButtonApp.gameObject.SetActive (true);
        cloudOnSchoolButtonApp.gameObject.SetActive (false);
    }

    void ImmerseExpoBtnClick ()
    {
        cloudOnSchoolButtonLau.ShowHightLightButton ();
        SwitchShowButton (ButtonShowType.Hide);
    }

    void CloudOnSchoolClick ()
    {
        // If either pop-out is active in the hierarchy, both are hidden; both are shown only when
        // neither is visible, so a half-visible pair always closes.
        if (interactiveSchoolBtn.gameObject.activeInHierarchy ||
            immerseExpoBtn.gameObject.activeInHierarchy)
        {
            SwitchShowButton (ButtonShowType.Hide);
        }
        else
        {
            SwitchShowButton (ButtonShowType.Show);
        }   
    }

    void LateUpdate ()
    {
        // This runs every frame after all Update calls, and both input conditions must hold in the
        // same frame for the pop-outs to close.
        if (Singleton<SDKEnvironment>.Instance.GetInputEnvironment ().IsClickEmpty () &&
            Singleton<SDKEnvironment>.Instance.GetInputEnvironment ().IsConfirmClick ())
        {
            SwitchShowButton (ButtonShowType.Hide);
        }   
    }

    public void SwitchShowButton (ButtonShowType type)
    {
        switch (type)
        {
            case ButtonShowType.Show:
                interactiveSchoolBtn.ChangeButtonShowType (ButtonShowType.Show);
                immerseExpoBtn.ChangeButtonShowType (ButtonShowType.Show);
                break;
            case ButtonShowType.Hide:
                interactiveSchoolBtn.ChangeButtonShowType (ButtonShowType.Hide);
                immerseExpoBtn.ChangeButtonShowType (ButtonShowType.Hide);
                break;
        }
    }
}
