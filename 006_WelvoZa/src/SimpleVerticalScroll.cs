/*
 * Scrolls a container's children by hiding them from the top. Scroll up advances m_focusID and
 * hides that child; scroll down shows it again and steps back. Both buttons do nothing while the
 * container holds fewer children than the page size.
 */
using UnityEngine;
using UnityEngine.UI;
public class SimpleVerticalScroll : MonoBehaviour
{
    /// <summary>
    /// -1 means nothing is hidden; Reset returns to -1 without showing any children again.
    /// </summary>
    private int m_focusID = -1;
    private Transform m_Container;
    private Button ScollUp, ScollDown;
    private int m_PageMaxCout;

    public void Initialized(Transform Container, Button up, Button down, int MaxInPage)
    {
        m_Container = Container;
        ScollUp = up;
        ScollDown = down;
        m_PageMaxCout = MaxInPage;
        ScollUp.onClick.AddListener(OnButtonScollUp);
        ScollDown.onClick.AddListener(OnButonScollDown);
        m_focusID = -1;
    }

    public void Reset()
    {
        m_focusID = -1;
    }

    void Update()
    {

    }

    private void OnButtonScollUp()
    {
        if (m_Container.childCount < m_PageMaxCout)
            return;

        FoucusIDUp();
        Transform title = m_Container.GetChild(m_focusID);
        if (title != null)
            title.gameObject.SetActive(false);
    }

    private void OnButonScollDown()
    {
        if (m_Container.childCount < m_PageMaxCout || m_focusID < 0)
            return;

        Transform title = m_Container.GetChild(m_focusID);
        if (title != null)
            title.gameObject.SetActive(true);
        FoucusIDDown();
    }

    private void FoucusIDUp()
    {
        if (m_focusID == -1)
        {
            m_focusID = 0;
            return;
        }

        // Advances only while more than a page of children remains after the focus, so the last
        // page stays visible. Example: with 8 children and a page of 6, the focus goes to 0, then
        // 1, then stops.
        if (m_Container.childCount - (m_focusID + 1) > m_PageMaxCout)
        {
            m_focusID++;
        }
    }

    private void FoucusIDDown()
    {
        if (m_focusID == -1)
        {
            return;
        }
        if (m_focusID < 0)
        {
            m_focusID = -1;
            return;
        }
        m_focusID--;
    }
}
