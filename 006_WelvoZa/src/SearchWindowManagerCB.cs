/*
 * Controls the search window: it switches between the input and result states and wires up the
 * keyboard, voice input, suggestion panel and network notifications when shown, then removes them
 * when hidden. Typing sends a suggestion request and moves the caret. Pressing Enter, picking a
 * suggestion or getting a voice result all go through OnSearchWord. OnSearchWord resets the result
 * panel, switches to it and requests data page 1, and the response reaches the panel through the
 * callback it subscribed to in Show.
 */
using UnityEngine;
using UnityEngine.UI;
using VRKeyboard.Utils;
using IxvoRa.Class;
using System.Collections.Generic;
using WelvoZa.NetWork;
using WelvoZa;

public class SearchWindowManagerCB : WindowBase
{
	//Content Search Define
	public SearchInputPanel SearchInputState;
	public SearchResultPanel SearchResultState;
	public VoiceComponent VoicePanel;
	public VRKeyboard.Utils.KeyboardManager Keyboard;
	public LormeroInputTextField InputField;
	public Button InputFieldBtn;
	public Text inputCommentText;

	public RectTransform Custor;
	public Button ClearSearchBtn;
	public SearchStateCB CurrentState;
	public GameObject NoWifiPanel;
	/// <summary>
	/// Network state captured when the window is shown, used to tell a first connection from a
	/// reconnect.
	/// </summary>
	private NetState C_NetState;
	//联想部分
	public GameObject GuessPanel;
	public Button GuessPanelButton;

	public List<SearchGuessResultItem> searchGuessResultItems;
	public Button BackBtn;
	public Button VoiceBtn;
	void Start()
	{
		// Voice manager setup runs once per object lifetime, not on every show.
		SingletonMono<VoiceManager>.Instance.Init();
	}
	protected override void OnWindowShow()
	{
		InputField.Init(Keyboard.maxInputLength, "", Keyboard, new Vector3(0f, -200 - 460, 0));
		SetCustor("");
		if (InputFieldBtn != null)
		{
			InputFieldBtn.Select();
			// OnWindowHide removes this listener, so each show adds it once.
			InputFieldBtn.onClick.AddListener(() =>
			{
				InputField.OnClick();
				InputField.text = "";
				SetCustor("");
				ClearSearchBtn.gameObject.SetActive(false);
			});
		}
		InputField.OnLormeroInputFieldClickAction += SetRecommendWordText;
		SetCurrentState(SearchInputState);
		SingletonSuperMono<NotificationCenter>.Instance.AddObsever("Changed_state_wifi_PBRequest", OnWifiChangedEvent);
		C_NetState = SingletonSuperMono<NetWorkManager>.Instance.CurrentNetState;
		Keyboard.KeyCodeClickEvent += KeyCodeClickEvent;
		Keyboard.OnEnterAction += OnInputFinishAction;
		// This lambda is removed only by RemoveAllListeners in OnWindowHide.
		BackBtn.onClick.AddListener(() =>
		{
			Singleton<WindowManager>.Instance.ReturnToPrevious();
		});
		ClearSearchBtn.onClick.AddListener(OnClearSearch);
		VoicePanel.InitComponent();
		VoiceBtn.onClick.AddListener(OnVoiceBtn);
		GuessPanelButton.onClick.AddListener(CloseSearchGuessWordPanel);
		VoicePanel.SetListener(OnVoiceResultSuccessCallback, null, OnCloseVoiceButtonClick, OnVoiceTimeOut);
	}

	private void OnInputFinishAction(string str)
	{
		// Checks the keyboard's own text rather than the argument, so Enter on an empty field does
		// nothing.
		if (Keyboard.inputText.text == "")
		{
			return;
		}
		OnSearchWord(str, false);
	}
	private void KeyCodeClickEvent(string str)
	{
		SetClearInputTextBtnShow();
		AssociateSearch(str);
	}
	public void OnSearchWord(string intput_str, bool isVoice)
	{
		CloseSearchGuessWordPanel();
		SetRecommendWordText();
		Debug.Log("zz come in search ");
		InputField.text = intput_str;
		Keyboard.HideKeyBoard();
		// The reset clears currentsearchWord, so the word is assigned after it. The state switch
		// also comes before the request, so the result panel's Show has subscribed to the response
		// callback before any response can arrive.
		SearchResultState.ResetEnhanceScroller();
		SetCurrentState(SearchResultState);
		SearchResultState.currentsearchWord = intput_str;
		Singleton<SearchBusinessManager>.Instance.SearchContentRequest(intput_str, "1", SearchResultPanel.PrePageCount);
	}

	public void SetCurrentState(SearchStateCB state)
	{
		// Reselecting the shown state is a no-op, so Show/Close and their subscriptions stay
		// paired; the old state is closed before the new one is shown.
		if (CurrentState == state)
		{
			return;
		}
		else
		{
			if (CurrentState != null)
				CurrentState.Close();
			CurrentState = state;
			CurrentState.Show();
		}

	}
	#region 联想
	public void AssociateSearch(string str)
	{
		SuggestRequest suggestRequest = new SuggestRequest();
		suggestRequest.appVersion = Application.version;
		suggestRequest.SuggestWords = str;
		// Account fields are sent empty when not logged in; sid is a fresh GUID for every
		// keystroke's request.
		suggestRequest.msisdn = SingletonSuperMono<AccountManager>.Instance.IsLogin == false ? "" : SingletonSuperMono<AccountManager>.Instance.secondTokenData.mobile;
		suggestRequest.packId = GlobalConstant.PACKID;//包id
		suggestRequest.sid = System.Guid.NewGuid().ToString();//UUID
		suggestRequest.useId = SingletonSuperMono<AccountManager>.Instance.IsLogin == false ? "" : SingletonSuperMono<AccountManager>.Instance.secondTokenData.userId;
		Debug.Log("zz appVersion:" + suggestRequest.appVersion + " SuggestWords:" + suggestRequest.SuggestWords + " msisdn:" + suggestRequest.msisdn + " packId:" + suggestRequest.packId + " sid:" + suggestRequest.sid + " useId:" + suggestRequest.useId);
		GetAssocicateInfo(suggestRequest);
		SetCustor(str);
	}
	void GetAssocicateInfo(SuggestRequest suggestRequest)
	{
		MobileRequest.AssociateSearch(suggestRequest, (SuggestModel model) =>
		{

			List<string> datalist = model.suggestList;
			if (datalist != null && datalist.Count > 0)
			{
				GuessPanel.SetActive(true);
				for (int i = 0; i < datalist.Count; i++)
				{
					// At most nine suggestions (indexes 0 to 8) are shown, so
					// searchGuessResultItems must have that many entries or as many as the list
					// returns.
					if (i > 8)
						break;
					searchGuessResultItems[i].SetData(datalist[i], SearchGuessFunction, InputField.text);
				}
			}
			else
			{
				CloseSearchGuessWordPanel();
			}
		}, error =>
		{
		Debug.Log("zz Get Associcate error +" + error);
		});
	}
	public void SearchGuessFunction(string SearchCont)
	{
		CloseSearchGuessWordPanel();
		OnSearchWord(SearchCont, false);
		Keyboard.HideKeyBoard();
	}

	public void CloseSearchGuessWordPanel()
	{
		GuessPanel.SetActive(false);
	}
	#endregion

	#region voice
	private void OnVoiceBtn()
	{
		// Voice input is unavailable while the no-wifi panel is up.
		if (NoWifiPanel.activeSelf)
		{
			return;
		}
		VoicePanel.Show();
		Keyboard.HideKeyBoard();
	}
	private void OnVoiceResultSuccessCallback(string result)
	{
		OnSearchWord(result, true);
		VoicePanel.Hide();
	}

	System.Collections.IEnumerator WaitSearchWord(string result)
	{
		yield return new WaitForSeconds(1.5f);
		OnSearchWord(result, true);
		VoicePanel.Hide();
	}
	public void OnCloseVoiceButtonClick()
	{
		VoicePanel.Hide();
	}
	public void OnVoiceTimeOut()
	{
		VoicePanel.Hide();
	}
	#endregion
	private void OnWifiChangedEvent(AbstractNotificationMessage message)
	{
		if (message.messageName == "Changed_state_wifi_PBRequest")
		{
			WiFiChangedMessage newMessage = message as WiFiChangedMessage;
			// A value of 0 is treated as disconnected: the panel covers the window and voice input
			// is closed.
			if (newMessage.value == 0)
			{
				NoWifiPanel.SetActive(true);
				if (VoicePanel.gameObject.activeSelf)
				{
					VoicePanel.Hide();
				}
				CurrentState.gameObject.SetActive(false);
			}
			else
			{
				if (NoWifiPanel.activeSelf)
				{
					NoWifiPanel.SetActive(false);
				}
				// C_NetState is read when the window is shown. If it was notconnect then, the
				// state was never fully shown, so Show() runs now, on the first reconnect only,
				// instead of only reactivating the object.
				if (C_NetState == NetState.notconnect)
				{
					C_NetState = (NetState)newMessage.value;
					CurrentState.Show();
				}
				else
				{
					CurrentState.gameObject.SetActive(true);
				}
				// On reconnect while results are shown, the search is run again from page 1 with
				// the current input text.
				if (CurrentState == SearchResultState)
				{
					OnSearchWord(InputField.text, false);
				}
			}
		}
	}

	protected override void OnWindowHide()
	{
		// Clears both states' data and removes every listener added in OnWindowShow, so the next
		// show does not register duplicates.
		SearchInputState.OnDataClear();
		SearchResultState.ResetEnhanceScroller();
		SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever("Changed_state_wifi_PBRequest", OnWifiChangedEvent);
		Keyboard.KeyCodeClickEvent -= KeyCodeClickEvent;
		Keyboard.OnEnterAction -= OnInputFinishAction;
		InputField.OnLormeroInputFieldClickAction -= SetRecommendWordText;
		VoiceBtn.onClick.RemoveListener(OnVoiceBtn);
		VoicePanel.ReleaseComponent();
		ClearSearchBtn.onClick.RemoveAllListeners();
		BackBtn.onClick.RemoveAllListeners();
		InputFieldBtn?.onClick.RemoveAllListeners();
		GuessPanelButton.onClick.RemoveListener(CloseSearchGuessWordPanel);
		if (VoicePanel.gameObject.activeSelf)
		{
			VoicePanel.Hide();
		}
		if (GuessPanel.activeSelf)
		{
			CloseSearchGuessWordPanel();
		}
		if (SearchResultState.gameObject.activeSelf)
		{
			// Closing the result state removes its SearchBusinessManager and Escape-key
			// subscriptions.
			SearchResultState.Close();
		}
		SingletonSuperMono<DialogManager>.Instance.HideDialog();

	}
	public override void OnWindowResume()
	{

	}

	public override void OnWindowDestory()
	{
		Destroy(gameObject);
	}

	#region 输入框动作
	public void SetCustor(string content)
	{
		// Places the caret at the pixel width that content would take in the input field's Text
		// component.
		Custor.anchoredPosition = new Vector2(UnityTextHelper.CalculateLengthOfText(InputField.GetComponent<Text>(), content), 0f);
	}

	private void SetRecommendWordText()
	{
		inputCommentText.gameObject.SetActive(false);
	}

	private void SetClearInputTextBtnShow()
	{
		// The clear button is shown only while the keyboard holds text.
		if (Keyboard.inputText.text == "")
		{
			ClearSearchBtn.gameObject.SetActive(false);
		}
		else
		{
			ClearSearchBtn.gameObject.SetActive(true);
		}
	}

	private void OnClearSearch()
	{
		// Clears only the input and the stored word; results already on screen stay.
		SearchResultState.currentsearchWord = "";
		InputField.text = "";
		CloseSearchGuessWordPanel();
		SetCustor("");
		Keyboard.HideKeyBoard();
		ClearSearchBtn.gameObject.SetActive(false);
	}

	#endregion
}
