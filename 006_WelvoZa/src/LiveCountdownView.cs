using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;

/// <summary>
/// Counts down to the start of a live programme, a tick a second, and calls OnCountDownFinish once
/// the start time is reached.
/// </summary>
public class LiveCountdownView : MonoBehaviour
{
    public Text DayText;
    public Text HourText;
    public Text MinuteText;
    public Text SecondText;

    public Action<PendantProgramModel> OnCountDownFinish;

    private PendantProgramModel data;
    private Coroutine countdownCoroutine;

    /// <summary>
    /// Setting the programme starts its countdown; an earlier countdown is stopped.
    /// </summary>
    public PendantProgramModel Data
    {
        get { return data; }
        set
        {
            data = value;
            if (countdownCoroutine != null)
            {
                StopCoroutine(countdownCoroutine);
            }
            countdownCoroutine = StartCoroutine(CountDown(data == null ? 0 : data.startTime));
        }
    }

    private IEnumerator CountDown(long startTime)
    {
        while (true)
        {
            long ms = startTime - CommonUtils.GetTimeStampMiliseconds();
            if (ms <= 0)
            {
                DayText.text = "0";
                HourText.text = "0";
                MinuteText.text = "0";
                SecondText.text = "0";
                countdownCoroutine = null;
                OnCountDownFinish?.Invoke(data);
                yield break;
            }
            TimeSpan timeSpan = TimeSpan.FromMilliseconds(ms);
            DayText.text = timeSpan.Days.ToString();
            HourText.text = timeSpan.Hours.ToString();
            MinuteText.text = timeSpan.Minutes.ToString();
            SecondText.text = timeSpan.Seconds.ToString();
            yield return new WaitForSeconds(1);
        }
    }
}
