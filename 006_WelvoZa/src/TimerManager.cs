/*
 * Keeps a list of registered timers without duplicates. Removing a timer resets it, and destroying
 * the manager resets and forgets every timer still listed.
 */
using System.Collections.Generic;
using IxvoRa.Class;

/// <summary>
/// 计时器管理：登记使用中的 Timer，移除时停止该计时器。
/// </summary>
public class TimerManager : SingletonMono<TimerManager>
{
    private readonly List<Timer> timers = new List<Timer>();

    public void AddTimer(Timer timer)
    {
        if (!timers.Contains(timer))
        {
            timers.Add(timer);
        }
    }

    public void RemoveTimer(Timer timer)
    {
        // Resets the timer even if it was never added.
        timer.ReSet();
        timers.Remove(timer);
    }

    private void OnDestroy()
    {
        foreach (Timer timer in timers)
        {
            timer.ReSet();
        }
        timers.Clear();
    }
}
