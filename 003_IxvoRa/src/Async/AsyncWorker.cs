/*
 * Runs an action on a BackgroundWorker thread, then runs a completion action from the worker's
 * completed event, logging any exception the action threw first. Dispatch_async builds the object
 * with both actions wired in and starts it at once, optionally handing it back so the caller can
 * poll isBusy.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace IxvoRa.Async
{
    public class AsyncDispatchObject
    {
        internal BackgroundWorker worker;
        /// <summary>
        /// 大概率是设置UI界面
        /// </summary>
        public Action onMainComplete;
        /// <summary>
        /// 需要执行的异步任务
        /// </summary>
        public Action asyncFuc;
        /// <summary>
        /// Reports false instead of throwing when no worker exists.
        /// </summary>
        public bool isBusy => worker != null ? worker.IsBusy : false;
        public AsyncDispatchObject()
        {
            worker = new BackgroundWorker();
        }
        public AsyncDispatchObject(Action asyncFuc,Action onMainComplete)
        {
            worker = new BackgroundWorker();
            // BackgroundWorker catches an exception thrown by asyncFuc and passes it to the
            // completed handler in e.Error, so bgw_Completed still runs.
            worker.DoWork += new DoWorkEventHandler(bgw_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgw_Completed);
            this.onMainComplete = onMainComplete;
            this.asyncFuc = asyncFuc;
        }
        private void bgw_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.LogError(e.Error.ToString());
            }
            // Runs whether or not the work threw, so this callback cannot tell success from
            // failure.
            onMainComplete?.Invoke();
        }

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            asyncFuc?.Invoke();
        }
    }
    public static class AsyncWorker
    {
        public static void Dispatch_async(Action asyncFuc,Action onMainComplete, out AsyncDispatchObject dispatchObject)
        {
            var result = new AsyncDispatchObject(asyncFuc, onMainComplete);
            result.worker.RunWorkerAsync();
            dispatchObject = result;
        }
        public static void Dispatch_async(Action asyncFuc, Action onMainComplete)
        {
            var result = new AsyncDispatchObject(asyncFuc, onMainComplete);
            result.worker.RunWorkerAsync();
        }
    }
}
