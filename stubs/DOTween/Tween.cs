// Replacement for DOTween (DG.Tweening): Tween, Tweener and Sequence, played over the frames of the engine stand-in's player loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core.Easing;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }

    public abstract class Tween
    {
        public float timeScale = 1f;
        public object target;
        public TweenCallback onUpdate, onComplete, onKill;
        internal TweenCallback onStart;
        internal Ease easeType = DOTween.defaultEaseType;
        internal UnityEngine.AnimationCurve easeCurve;
        internal float easeOvershootOrAmplitude = DOTween.defaultEaseOvershootOrAmplitude, easePeriod = DOTween.defaultEasePeriod;
        internal float duration, delay, elapsedDelay, position;
        internal bool autoKill = DOTween.defaultAutoKill, active = true, isPlaying = true, isComplete, startupDone, playedOnce, delayComplete = true;
        internal Sequence parent;

        internal abstract bool Startup();
        internal abstract bool Apply(float pos, bool update);   // false: the tween could not go on (killed or its target is gone)
        internal abstract void ResetToStart();

        internal float EasedShare(float pos) => EaseManager.Evaluate(easeType, easeCurve, pos, duration, easeOvershootOrAmplitude, easePeriod);

        // Moves the tween to `to` (seconds, without delay); `update` is a normal frame step (OnStart fires only then).
        internal void Goto(float to, bool update)
        {
            if (!active) return;
            if (!startupDone)
            {
                startupDone = true;
                if (IsTargetGone() || !Startup()) { TweenManager.Despawn(this); return; }
            }
            if (!playedOnce && update)
            {
                playedOnce = true;
                TweenManager.Fire(onStart);
                if (!active) return;
            }
            bool wasComplete = isComplete;
            position = to < 0f ? 0f : to > duration ? duration : to;
            if (position >= duration) isComplete = true;
            if (IsTargetGone() || !Apply(position, update)) { if (active) TweenManager.Despawn(this); return; }
            if (!active) return;
            TweenManager.Fire(onUpdate);
            if (!active || wasComplete || !isComplete) return;
            isPlaying = false;
            TweenManager.Fire(onComplete);
            if (active && autoKill && parent == null) TweenManager.Despawn(this);
        }

        // DOTween's safe mode: a tween whose engine object was destroyed is killed.
        internal bool IsTargetGone() => target is UnityEngine.Object o && o == null;
    }

    public class Tweener : Tween
    {
        private readonly Func<Action<float>> setup;
        private Action<float> apply;

        // `setup` reads the start value when the tween starts (after its delay) and gives the setter for an eased share.
        internal Tweener(object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration < 0f ? 0f : duration;
            this.setup = setup;
            TweenManager.Add(this);
        }

        internal override bool Startup()
        {
            try { apply = setup(); return true; }
            catch (Exception e) { TweenManager.SafeModeError(e); return false; }
        }

        internal override bool Apply(float pos, bool update)
        {
            try { apply(duration <= 0f ? 1f : EasedShare(pos)); return true; }
            catch (Exception e) { TweenManager.SafeModeError(e); return false; }
        }

        internal override void ResetToStart()
        {
            position = 0f;
            isComplete = false;
            if (startupDone && apply != null) Apply(0f, false);
        }
    }

    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        private readonly List<Item> items = new List<Item>();
        private float lastTweenInsertTime;

        internal Sequence()
        {
            easeType = Ease.Linear;
            TweenManager.Add(this);
        }

        internal IEnumerable<Tween> Nested
        {
            get { foreach (Item i in items) if (i.tween != null) yield return i.tween; }
        }

        // Only a live Sequence that has not started takes new elements; a rejected tween stays a tween of its own.
        private bool CanAdd(Tween t)
        {
            if (!active || startupDone) return false;
            return t == null || (t.active && t.parent == null && !t.startupDone && t != this);
        }

        internal Sequence DoInsert(float atPosition, Tween t)
        {
            if (t == null || !CanAdd(t)) return this;
            TweenManager.RemoveActive(t);
            lastTweenInsertTime = atPosition;
            atPosition += t.delay;
            t.parent = this;
            t.autoKill = false;
            t.delay = t.elapsedDelay = 0f;
            t.delayComplete = true;
            t.isPlaying = true;
            items.Add(new Item { at = atPosition, tween = t });
            if (atPosition + t.duration > duration) duration = atPosition + t.duration;
            return this;
        }

        internal Sequence DoInsertCallback(float atPosition, TweenCallback callback)
        {
            if (callback == null || !CanAdd(null)) return this;
            items.Add(new Item { at = atPosition, callback = callback });
            if (atPosition > duration) duration = atPosition;
            return this;
        }

        internal Sequence DoAppendInterval(float interval)
        {
            if (CanAdd(null)) duration += interval;
            return this;
        }

        internal Sequence DoPrependInterval(float interval)
        {
            if (!CanAdd(null)) return this;
            foreach (Item i in items) i.at += interval;
            duration += interval;
            return this;
        }

        internal Sequence DoJoin(Tween t) => DoInsert(lastTweenInsertTime, t);

        internal override bool Startup()
        {
            if (items.Count == 0) return false;   // an empty Sequence is killed on its first update, as in DOTween
            var sorted = new List<Item>(items);
            items.Clear();
            items.AddRange(System.Linq.Enumerable.OrderBy(sorted, i => i.at));   // stable: equal starts keep their order
            return true;
        }

        internal override bool Apply(float pos, bool update)
        {
            float p = easeType == Ease.Linear || duration <= 0f ? pos : EasedShare(pos) * duration;
            if (pos >= duration) p = duration;
            foreach (Item i in items.ToArray())
            {
                if (p < i.at) continue;
                if (i.callback != null)
                {
                    if (i.fired) continue;
                    i.fired = true;
                    if (update) TweenManager.Fire(i.callback);   // internal callbacks are skipped by Complete, as in DOTween
                }
                else if (!i.tween.isComplete && i.tween.active)
                {
                    float local = p - i.at;
                    i.tween.Goto(local > i.tween.duration ? i.tween.duration : local, update);
                }
                if (!active) return true;
            }
            return true;
        }

        internal override void ResetToStart()
        {
            position = 0f;
            isComplete = false;
            for (int k = items.Count - 1; k >= 0; k--)
            {
                items[k].fired = false;
                items[k].tween?.ResetToStart();
            }
        }
    }
}

namespace DG.Tweening.Plugins
{
    // DOTween's string plugin: the end text is written over the start text, one character after another.
    public static class StringPlugin
    {
        /// <summary>
        /// Rich text and scrambling are not handled here: tags count as plain characters. DOTween's
        /// text tween can treat rich-text tags as tags and scramble the characters not yet
        /// revealed.
        /// </summary>
        public static string Evaluate(string startValue, string endValue, float share)
        {
            startValue = startValue ?? "";
            endValue = endValue ?? "";
            int len = (int)Math.Round(endValue.Length * share);
            if (len < 0) len = 0;
            if (len > endValue.Length) len = endValue.Length;
            string s = endValue.Substring(0, len);
            if (startValue.Length > len) s += startValue.Substring(len);
            return s;
        }
    }
}
