/*
 * Base for data models that remembers whether it was exposed under a page-view tag, and that
 * carries an ActionModel for statistics. Expose stores the tag. HasExposed is true only when asked
 * with that same tag. ResetExposeStatus returns to unexposed and -1.
 */
using System;

namespace WelvoZa
{
    [Serializable]
    public abstract class Exposable : BaseData, IExposable, IStatisticable
    {
        private bool _hasExposed;
        private int _pvTag = -1;

        /// <summary>
        /// 行为统计
        /// </summary>
        public ActionModel action;

        public void ResetExposeStatus()
        {
            _hasExposed = false;
            _pvTag = -1;
        }

        public virtual void Expose(int pvTag)
        {
            _hasExposed = true;
            _pvTag = pvTag;
        }

        public virtual ActionModel GetAction()
        {
            return action;
        }

        public virtual bool HasExposed(int pvTag)
        {
            return pvTag == _pvTag && _hasExposed;
        }
    }
}
