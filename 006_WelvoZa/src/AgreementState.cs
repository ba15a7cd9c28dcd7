/*
 * Splits a long agreement text into marquee pages and shows it inside the login window.
 * AgreementState acts as the marquee's delegate. Its first cell request loads the full text into
 * LoginBusiness.AgreementCellStringTemp and sets the page count, and a flag makes the next breathe
 * reload the marquee. Each AgreementMarqueeCell waits until the pages before it are stored, shows
 * the remaining text and waits for layout. It then stores its page and cuts the visible characters
 * off the remainder. Pages are therefore produced in index order, with LoginBusiness holding the
 * shared remainder and the page list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AgreementMarqueeCell : MarqueeCellBase
{
    public Text agreementText;
    public ScrollRect agreementScroll;
    int m_index;
    public void SetData(string content, int index, float delta)
    {
        m_index = index;
        StartCoroutine(SetText());
    }

    public int GetTotalPageCount()
    {
        Vector2 scorllSize = agreementScroll.GetComponent<RectTransform>().sizeDelta;
        Vector2 txtSize = agreementText.GetComponent<RectTransform>().sizeDelta;

        // The page count returned is a fixed value, and the two sizes read above do not affect it.
        int curH = 34;
        return curH;
    }

    IEnumerator SetText()
    {
        LoginBusiness loginBusiness = BusinessManager.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        if (m_index == 0)
        {
            agreementText.text = loginBusiness.AgreementCellStringTemp;
            StartCoroutine(CaculateText());
        }
        else
        {
            // The wait ends once the previous page has been stored, meaning it has already been
            // split off.
            while (loginBusiness.AgreementCellString.Count < m_index)
            {
                yield return new WaitForEndOfFrame();
            }
            agreementText.text = loginBusiness.AgreementCellStringTemp;
            StartCoroutine(CaculateText());
        }
    }

    IEnumerator CaculateText()
    {
        // characterCountVisible stays -1 or 0 until the text generator has laid out the new text,
        // so the split waits for a frame in which layout has happened.
        while (agreementText.cachedTextGenerator.characterCountVisible == -1 || agreementText.cachedTextGenerator.characterCountVisible == 0)
        {
            yield return new WaitForEndOfFrame();
        }
        LoginBusiness loginBusiness = BusinessManager.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        // A count not above m_index means this page is new. The stored entry is the whole
        // remainder as it stood, and the next page starts after the visible characters. For
        // example, a 1000-character remainder with 300 visible stores that 1000-character string
        // and leaves the last 700 as the new remainder.
        if (loginBusiness.AgreementCellString.Count <= m_index)
        {
            loginBusiness.AgreementCellString.Add(loginBusiness.AgreementCellStringTemp);
            loginBusiness.AgreementCellStringTemp = loginBusiness.AgreementCellStringTemp.Substring(agreementText.cachedTextGenerator.characterCountVisible);
        }
        else
        {
            // A page that is already stored, such as when the cell is rebuilt by a reload, shows
            // its saved string instead of splitting again.
            agreementText.text = loginBusiness.AgreementCellString[m_index];
        }
    }
}

/// <summary>
/// 用户协议界面状态。
/// </summary>
public class AgreementState : IState<LoginWindow>, IMarqueeDelegate
{
    public LoginWindow StateReference
    {
        get; set;
    }

    bool isFirstEnter = true;
    LoginBusiness loginBusiness = null;
    Button agreementBackBtn;
    MarqueeGroup agreementMarquee;
    bool isFirstCheckAgreementLength = true;
    bool isNeetToRelaod = false;
    int totalCount = 0;

    public MarqueeCellBase GetMarqueeItem(MarqueeGroup group, int index)
    {
        AgreementMarqueeCell agreementMarqueeInstance = group.GetPrefabInstance(group.marqueeCellPrefab) as AgreementMarqueeCell;

        // This branch runs once per AgreementState instance, because the flag is never reset.
        // LoginWindow keeps its states, so re-entering this state finds the pages already in
        // LoginBusiness and cells use the stored strings.
        if (isFirstCheckAgreementLength)
        {
            loginBusiness.AgreementCellStringTemp = loginBusiness.GetAgreementString();
            isFirstCheckAgreementLength = false;
            SetTotalCount(agreementMarqueeInstance.GetTotalPageCount());
        }
        agreementMarqueeInstance.SetData(loginBusiness.GetAgreementString(), index, 1f / totalCount);

        return agreementMarqueeInstance;
    }

    public int GetMarqueeListCount()
    {
        // Before the page count is known, the marquee is told there is one cell. That is enough to
        // trigger GetMarqueeItem and produce the first page.
        if (isFirstEnter)
        {
            isFirstEnter = false;
            totalCount = 1;
        }
        return totalCount;
    }

    public void OnStateBreathe()
    {
        // Reloading here, on the breathe after SetTotalCount, rebuilds the marquee with the new
        // count from outside GetMarqueeItem.
        if (isNeetToRelaod)
        {
            isNeetToRelaod = false;
            agreementMarquee.ReloadMarquee(0);
        }
    }

    public void OnStateEnter()
    {
        StateReference.alreadyLoginBG.gameObject.SetActive(false);
        StateReference.prepareLoginBG.gameObject.SetActive(false);
        StateReference.agreeMentBG.gameObject.SetActive(true);

        if (null == loginBusiness)
        {
            loginBusiness = BusinessManager.Instance.GetBusiness<LoginBusiness>(BusinessName.LoginBusiness);
        }
        agreementBackBtn = StateReference.agreementBackBtn;
        agreementMarquee = StateReference.agreementMarquee;
        // The back key leads to the prepare-login state. The back button calls HandleBackKey, so a
        // click takes the same path as the key.
        LormeroInputManager.Instance.RegistBackKey(BackKeyCode.Back, ReturnToPrepareLoginPage);
        agreementBackBtn.onClick.AddListener(OnBackBtnClick);
        agreementMarquee.SetMarqueeDelegate(this);
        agreementMarquee.ReloadMarquee(0);
    }

    public void OnStateExit()
    {
        agreementBackBtn.onClick.RemoveListener(OnBackBtnClick);
    }

    private void ReturnToPrepareLoginPage()
    {
        StateReference.ChangeState(LoginWindowStateEnum.prepareLogin);
    }

    private void OnBackBtnClick()
    {
        LormeroInputManager.Instance.HandleBackKey(true);
    }

    private void SetTotalCount(int count)
    {
        totalCount = count;
        isNeetToRelaod = true;
    }
}
