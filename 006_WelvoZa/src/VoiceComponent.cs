/*
 * Voice input panel. Show starts recording, registers for recognition messages and starts a timer,
 * and Hide undoes all three. Recognized text is shown as it arrives and passed on when it is final
 * or long enough; errors show the message instead, and the timer raises a timeout. SetListener
 * supplies the callbacks, and InitComponent must run before Show because it creates the timer.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class VoiceComponent : LormeroComponent
{
    public Button closeVoiceBtn;
    public Text voiceResultText;

    Action<string> onVoiceInputSuccess;
    Action onComponentShow;
    Action onCloseButtonClick;
    Action onVoiceTimeOut;

    Timer timer;

    /// <summary>
    /// 设置回调监听
    /// </summary>
    /// <param name="voiceSuccessCallback"></param>
    public void SetListener(Action<string> voiceSuccessCallback, Action onComponentShow, Action onCloseButtonClick, Action onVoiceTimeOut)
    {
        this.onVoiceInputSuccess = voiceSuccessCallback;
        this.onComponentShow = onComponentShow;
        this.onCloseButtonClick = onCloseButtonClick;
        this.onVoiceTimeOut = onVoiceTimeOut;
    }

    public override void InitComponent()
    {
        if (timer == null)
        {
            // Created once and reused; later InitComponent calls only rebind the listeners.
            timer = new Timer(1000f, int.MaxValue);
        }

        closeVoiceBtn.onClick.AddListener(OnCloseButtonClick);
        timer.AddEventListener(OnTimeTick);
    }

    public override void ReleaseComponent()
    {
        closeVoiceBtn.onClick.RemoveListener(OnCloseButtonClick);
        timer.RemoveEventListener(OnTimeTick);
    }

    public override void Show()
    {
        // Runs before the panel activates and recording starts.
        onComponentShow?.Invoke();

        gameObject.SetActive(true);
        SingletonMono<VoiceManager>.Instance.RegistVoiceMessage(OnVoiceMessageCallback);
        SingletonMono<VoiceManager>.Instance.StartRecord();

        //初始化语音结果文本
        voiceResultText.text = "您好！请说";

        timer.Start();
    }

    public override void Hide()
    {
        SingletonMono<VoiceManager>.Instance.StopRecord();
        SingletonMono<VoiceManager>.Instance.UnRegistVoiceMessage(OnVoiceMessageCallback);

        gameObject.SetActive(false);

        timer.ReSet();
    }

    void OnVoiceMessageCallback(bool isSuccess, bool isOver, string result, string message)
    {
        if (isSuccess)
        {
            //设置语音结果文本
            voiceResultText.text = result;

            // Encoding.Unicode counts two bytes per UTF-16 unit, so text longer than 24 units is
            // passed on before the result is final; for example, 25 Chinese characters come to 50
            // bytes.
            if (isOver || Encoding.Unicode.GetByteCount(result)>48)
            {
                onVoiceInputSuccess?.Invoke(result);
            }
        }
        else
        {
            voiceResultText.text = message;
        }
    }

    void OnCloseButtonClick()
    {
        onCloseButtonClick?.Invoke();
    }

    void OnTimeTick()
    {
        // Fires the timeout only when UseCount equals exactly 30; Hide resets the timer.
        if (timer.UseCount == 30)
        {
            onVoiceTimeOut?.Invoke();
        }
    }

    public override void OnComponentBreathe() { }
}
