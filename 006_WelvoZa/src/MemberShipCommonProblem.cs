/*
 * Button that opens the help center through MGVRRouter; its handler is added in Start and removed
 * in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class MemberShipCommonProblem : MonoBehaviour
{

    public Button problemButton;
    void Start()
    {
        problemButton.onClick.AddListener(OnPushToHelpCenter);
    }
    void OnDestroy()
    {
        problemButton.onClick.RemoveListener(OnPushToHelpCenter);
    }
    void OnPushToHelpCenter()
    {
        MGVRRouter.PushToHelpCenter();
    }

}
