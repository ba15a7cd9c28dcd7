/*
 * Runs a chain of handlers in order. handle calls this worker's handleBusiness. If that callback
 * reports false, the same result callback passes to nextBusiness. The first worker to report true
 * is passed to result with true. If none does, result gets null and false.
 */
using IxvoRa.Class;
using UnityEngine;

using System;

namespace IxvoRa.Class
{
    /// <summary>
    /// 商业类，用于增强可读性，等效于异常处理关键字try
    /// </summary>
    public class BusinessWorker
    {
        public Action<Action<bool>> handleBusiness;
        public BusinessWorker nextBusiness;
        public BusinessWorker()
        {
        }

        public void setNextBusiness(BusinessWorker worker)
        {
            this.nextBusiness = worker;
        }

        public void handle(Action<BusinessWorker, bool> result)
        {
            // handleBusiness must be set before handle is called. The chain moves on only when
            // handleBusiness invokes its callback, so a handler can finish later and
            // asynchronously.
            this.handleBusiness((handled) =>
            {
                if (handled)
                {
                    result(this, handled);
                }
                else
                {
                    if (nextBusiness != null)
                    {
                        nextBusiness.handle(result);
                    }
                    else
                    {
                        result(null, handled);
                    }

                }
            });
        }
    }
}
