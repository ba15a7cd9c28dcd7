/*
 * Counts down to a program's start time. A coroutine refreshes the day, hour, minute and second
 * texts once a second. When all four read zero, the callback given to InitTime runs and the loop
 * stops; disabling the object stops it too. InitTime should run before SetData so the callback is
 * in place when the countdown ends.
 */
using IxvoRa.Method;
using WelvoZa;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LivingUnStartTime : MonoBehaviour
{
    public Text dayText;
    public Text hourText;
    public Text minuteText;
    public Text secondText;
    public long startTime;

    // 协程句柄
    private Coroutine m_timeCor = null;
    public DynamicRectBlock dynamic;
    private System.Action OnBackTimeEnd;
    private bool isTime;

    public void InitTime(System.Action OnBackTimeEnd = null)
    {
        this.OnBackTimeEnd = OnBackTimeEnd;
    }
    public void SetData(PendantProgramModel data)
    {
        startTime = data.startTime;
        // A start time of zero or less starts no countdown and leaves the texts as they are. The
        // block height is set to 165 in either case.
        if (startTime > 0)
        {
            isTime = true;
            m_timeCor = StartCoroutine(SetTimeFromNow());
        }
        dynamic.SetRectBlockSize(0, 165);
        GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, 165);
    }


    System.Collections.IEnumerator SetTimeFromNow()
    {

        while (isTime)
        {
            // Example: a start time 90,061,000 ms after now gives 1 day, 1 hour, 1 minute, 1
            // second. Once the start has passed, the span is negative, each negative part shows
            // "0", and the end callback fires.
            var timeSpan = TimeSpan.FromMilliseconds(startTime - CommonUtils.GetTimeStampMiliseconds());

            SetTimeText(timeSpan);
            yield return new WaitForSeconds(1f); //设置时间间隔
        }
    }


    private void SetTimeText(TimeSpan time = new TimeSpan())
    {
       
        dayText.text = "0";
        hourText.text = "0";
        minuteText.text = "0";
        secondText.text = "0";

        dayText.text = time.Days<0 ? "0": time.Days.ToString();
        hourText.text = time.Hours < 0 ? "0" : time.Hours.ToString();
        minuteText.text = time.Minutes < 0 ? "0" : time.Minutes.ToString();
        secondText.text = time.Seconds < 0 ? "0" : time.Seconds.ToString();
        if (dayText.text == "0" && hourText.text == "0" && minuteText.text == "0" && secondText.text == "0")
        {
            OnBackTimeEnd?.Invoke();
            StopTime();
        }

    }

    private void OnDisable()
    {
        StopTime();
    }

    private void StopTime()
    {
        if (m_timeCor != null)
        {
            // Clearing isTime ends the while loop the next time it checks the flag, after the
            // current one-second wait.
            isTime = false;
            StopCoroutine(SetTimeFromNow());
        }
    }

}
