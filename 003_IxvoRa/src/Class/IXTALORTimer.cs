/*
 * Adds up frame time in Update and fires every added callback once per elapsed interval, passing
 * the running fire count. It does this until repeatCount fires have happened. Start, Pause and
 * Stop all work through isValid. Pause only unregisters and keeps the elapsed time and count, so a
 * later Start resumes where it left off. Stop also zeroes both so the timer begins again.
 */
using System;

/**
 * 计时器工具类
 * 
 * 
 */

namespace IxvoRa.Class
{
    /// <summary>
    /// Repeating timer ticked by IXTALORTimerManager. Setting isValid registers it with the
    /// manager or removes it.
    /// </summary>
    public class IXTALORTimer
    {
        private Action<long> action;

        private bool valid = false;

        private float runTimeInterval = 0;

        private float lastActionFiredTimeInterval = 0;

        private long actionFiredCount = 0;

        private float timeInterval = 0;

        private long repeatCount = 0;

        /// <summary>
        /// repeatCount defaults to long.MaxValue, so a timer built without it keeps firing until
        /// paused or stopped.
        /// </summary>
        public IXTALORTimer(float timeInterval, long repeatCount = long.MaxValue)
        {
            this.runTimeInterval = 0;
            this.timeInterval = timeInterval;
            this.repeatCount = repeatCount;
        }

        public bool isValid
        {
            set
            {
                // Only a real change of state touches the manager, so calling Start twice doesn't
                // register twice.
                if (this.valid != value)
                {
                    this.valid = value;
                    if (this.valid)
                    {
                        SingletonSuperMono<IXTALORTimerManager>.Instance.AddTimer(this);
                    }
                    else
                    {
                        SingletonSuperMono<IXTALORTimerManager>.Instance.RemoveTimer(this);
                    }
                }
            }
            get { return this.valid; }
        }

        public void Update(float deltaTime)
        {

            if (this.valid && this.action != null)
            {
                if (this.actionFiredCount < this.repeatCount)
                {
                    this.runTimeInterval = deltaTime + this.runTimeInterval;
                    // The test is strict, and at most one fire happens per Update. With interval 1
                    // and frames of 0.6, the running time reaches 1.2 on the second frame, so it
                    // fires and lastFired becomes 1. The next fire then needs more than 2. After a
                    // long frame the backlog is paid off one fire per frame.
                    if (this.runTimeInterval - this.lastActionFiredTimeInterval > this.timeInterval)
                    {
                        ++this.actionFiredCount;
                        this.lastActionFiredTimeInterval += this.timeInterval;
                        //注意回调方法带参,参数为已触发的次数
                        this.action(this.actionFiredCount);
                    }
                }
                else
                {
                    // Reaching repeatCount doesn't unregister at the final fire. The timer drops
                    // out of the manager on its next Update.
                    this.isValid = false;
                }
            }

        }

        public void AddAction(Action<long> action)
        {
            // Delegates combine, so adding the same callback twice makes it run twice per fire.
            this.action += action;
        }

        public void RemoveAction(Action<long> action)
        {
            this.action -= action;
        }

        public void Start()
        {
            this.isValid = true;
        }

        public void Pause()
        {
            this.isValid = false;
        }

        public void Stop()
        {
            this.isValid = false;
            this.runTimeInterval = 0;
            this.lastActionFiredTimeInterval = 0;
            this.actionFiredCount = 0;
        }

    }
}
