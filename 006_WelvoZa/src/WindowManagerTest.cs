/*
 * Sets up WindowManager, opens the hot-point page, then switches pages on the A, S and D keys.
 */
using UnityEngine;

public class WindowManagerTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Init has to run before ShowPage is called.
        WindowManager.Instance.Init();

        WindowManager.Instance.ShowPage(PageID.HOT_POINT);
    }


    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            WindowManager.Instance.ShowPage(PageID.HOT_POINT);
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            WindowManager.Instance.ShowPage(PageID.LOCAL_APP);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            WindowManager.Instance.ShowPage(PageID.LOGIN);
        }
    }
}
