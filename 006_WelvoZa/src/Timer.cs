/*
 * Wraps IXTALORTimer with millisecond input, a list of listeners and run-time bookkeeping. The
 * constructor converts the interval to seconds and hooks OnTick. OnTick records the tick count,
 * calls every listener and stops the timer after the last repeat. Stop adds the running span to
 * runTime, so RunTime keeps growing across runs until ReSet clears it. IsRunning also stops the
 * timer once the inner timer reports itself invalid.
 */
using System;
using System.Collections.Generic;
using IxvoRa.Class;
using UnityEngine;

/// <summary>
/// 毫秒计时器：每 interval 毫秒触发一次监听，共 repeatCount 次。走时交给 IXTALORTimer（以秒计），
/// RunTime 为启动后累计运行的秒数，UseCount 为已触发次数。
/// </summary>
public class Timer
{
    private readonly IXTALORTimer timer;

    private readonly List<Action> listeners = new List<Action>();

    private readonly long repeatCount;

    private float runTime = 0;

    private float startTime = 0;

    private bool isRunning = false;

    /// <summary>
    /// 已触发次数
    /// </summary>
    public int UseCount { get; private set; }

    /// <summary>
    /// 正在计时（Start 之后，ReSet 或次数用完之前）
    /// </summary>
    public bool IsRunning
    {
        get
        {
            if (isRunning && !timer.isValid)
            {
                // 次数用完后 IXTALORTimer 自行停止
                Stop();
            }
            return isRunning;
        }
    }

    /// <summary>
    /// 累计运行时间（秒）
    /// </summary>
    public float RunTime
    {
        get
        {
            if (IsRunning)
            {
                // Example: with 3 s banked, a run restarted at 20 s and read at 22 s gives 3 + 22
                // − 20 = 5 s.
                return runTime + Time.time - startTime;
            }
            return runTime;
        }
    }

    /// <param name="interval">触发间隔（毫秒）</param>
    /// <param name="repeatCount">触发次数</param>
    public Timer(float interval, long repeatCount)
    {
        this.repeatCount = repeatCount;
        // Example: an interval of 500 ms becomes 0.5 s per tick.
        timer = new IXTALORTimer(interval / 1000f, repeatCount);
        timer.AddAction(OnTick);
    }

    public void AddEventListener(Action listener)
    {
        listeners.Add(listener);
    }

    public void RemoveEventListener(Action listener)
    {
        listeners.Remove(listener);
    }

    public void Start()
    {
        if (isRunning)
        {
            return;
        }
        isRunning = true;
        startTime = Time.time;
        timer.Start();
    }

    /// <summary>
    /// 停止并清零运行时间与触发次数
    /// </summary>
    public void ReSet()
    {
        isRunning = false;
        timer.Stop();
        runTime = 0;
        UseCount = 0;
    }

    /// <summary>
    /// 清零后重新开始计时
    /// </summary>
    public void ReStart()
    {
        ReSet();
        Start();
    }

    private void Stop()
    {
        // Banks the span since Start; both callers check isRunning first, so no span is counted
        // twice.
        runTime += Time.time - startTime;
        isRunning = false;
        timer.Stop();
    }

    private void OnTick(long count)
    {
        UseCount = (int)count;
        // 监听中可能移除自己，按副本遍历
        foreach (Action listener in listeners.ToArray())
        {
            listener();
        }
        // With repeatCount 3, the third tick stops the timer after the listeners have run.
        if (count >= repeatCount && isRunning)
        {
            Stop();
        }
    }
}
