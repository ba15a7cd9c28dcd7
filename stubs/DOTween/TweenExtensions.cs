// Replacement for DOTween (DG.Tweening): the settings chained onto a tween (ease, delay, callbacks, Sequence building) and the controls (Kill, Pause, Play, Complete, ...).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.easeType = ease == Ease.Unset ? DOTween.defaultEaseType : ease;
            t.easeCurve = null;
            return t;
        }
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            if (t == null || !t.active) return t;
            t.easeCurve = animCurve;
            return t;
        }

        // Only before the tween starts; on a Sequence the delay is an interval put in front.
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t == null || !t.active || t.startupDone) return t;
            if (t is Sequence s) { s.DoPrependInterval(delay); return t; }
            t.delay = delay;
            t.elapsedDelay = 0f;
            t.delayComplete = delay <= 0f;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            if (t != null && t.active && t.parent == null) t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t != null && t.active) t.onKill = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) => s == null ? null : s.DoInsert(s.duration, t);
        public static Sequence Join(this Sequence s, Tween t) => s?.DoJoin(t);
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s?.DoInsert(atPosition, t);
        public static Sequence AppendInterval(this Sequence s, float interval) => s?.DoAppendInterval(interval);
        public static Sequence PrependInterval(this Sequence s, float interval) => s?.DoPrependInterval(interval);
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s?.DoInsertCallback(s.duration, callback);
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => TweenManager.Kill(t, complete);

        public static void Complete(this Tween t) => Complete(t, false);
        public static void Complete(this Tween t, bool withCallbacks)
        {
            // withCallbacks is ignored in this stub, unlike DOTween, where true makes a completing
            // Sequence also fire its internal callbacks.
            if (t != null) TweenManager.Complete(t);
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active && t.parent == null) t.isPlaying = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && t.parent == null && !t.isComplete) t.isPlaying = true;
            return t;
        }

        // Back to the start values, delay included unless told otherwise; Restart then plays again.
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.active || t.parent != null) return;
            t.isPlaying = false;
            Reset(t, includeDelay);
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null || !t.active || t.parent != null) return;
            if (changeDelayTo >= 0f) t.delay = changeDelayTo;
            Reset(t, includeDelay);
            t.isPlaying = true;
        }

        private static void Reset(Tween t, bool includeDelay)
        {
            t.ResetToStart();
            t.playedOnce = false;
            t.elapsedDelay = 0f;
            t.delayComplete = !includeDelay || t.delay <= 0f;
        }

        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsComplete(this Tween t) => t != null && t.active && t.isComplete;
        public static bool IsPlaying(this Tween t) => t != null && t.active && t.isPlaying;
    }
}
