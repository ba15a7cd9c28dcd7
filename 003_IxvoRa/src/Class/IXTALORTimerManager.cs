/*
 * Component singleton that ticks every registered, valid timer with Unity's frame delta in
 * LateUpdate. AddTimer ignores a timer already in the list, and RemoveTimer ignores one that isn't
 * there.
 */
using System;
using System.Collections.Generic;
using IxvoRa.Class;
using UnityEngine;

namespace IxvoRa.Class
{
    public class IXTALORTimerManager : SingletonSuperMono<IXTALORTimerManager>
    {
        private readonly List<IXTALORTimer> timers = new List<IXTALORTimer>();
        /// <summary>
        /// 最后位置更新计算定时器管理
        /// </summary>
        private void LateUpdate()
        {
            // Count is read on every pass because timers remove themselves from inside Update. The
            // entry that slides into a removed slot waits until the next frame.
            for (int i = 0; i < this.timers.Count; i++)
            {
                if (this.timers[i].isValid)
                {
                    this.timers[i].Update(UnityEngine.Time.deltaTime);
                }
            }
        }

        public void AddTimer(IXTALORTimer timer)
        {
            if (!this.timers.Contains(timer))
            {
                this.timers.Add(timer);
            }
        }

        public void RemoveTimer(IXTALORTimer timer)
        {
            if (this.timers.Contains(timer))
            {
                this.timers.Remove(timer);
            }
        }
    }
}
