// Replacement for DOTween (DG.Tweening): the DOTween entry class and the manager that steps every live tween once a frame (EngineLoop.BeforeFrame, Time.deltaTime).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static float timeScale = 1f;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static float defaultEaseOvershootOrAmplitude = 1.70158f;
        public static float defaultEasePeriod = 0f;
        public static bool defaultAutoKill = true;
        public static bool useSafeMode = true;

        public static Sequence Sequence() => new Sequence();

        // The tweens that are playing now (delays included), or null when there is none, as in DOTween.
        public static List<Tween> PlayingTweens(List<Tween> fillableList = null)
        {
            if (fillableList != null) fillableList.Clear();
            List<Tween> list = fillableList;
            foreach (Tween t in TweenManager.Active)
                if (t.active && t.isPlaying && !t.isComplete) (list ??= new List<Tween>()).Add(t);
            return list;
        }

        // Kills the tweens whose target is `targetOrId`; returns how many.
        public static int Kill(object targetOrId, bool complete = false) =>
            TweenManager.ForTarget(targetOrId, t => TweenManager.Kill(t, complete));
        public static int Pause(object targetOrId) => TweenManager.ForTarget(targetOrId, t => { if (!t.isPlaying) return false; t.isPlaying = false; return true; });
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> active = new List<Tween>();
        private static bool hooked;

        internal static List<Tween> Active => active;

        internal static void Add(Tween t)
        {
            if (!hooked) { hooked = true; EngineLoop.BeforeFrame += Update; }
            active.Add(t);
        }

        internal static void RemoveActive(Tween t) => active.Remove(t);

        private static void Update()
        {
            float dt = Time.deltaTime * DOTween.timeScale;
            // Every tween steps here on scaled Time.deltaTime once a frame; there is no late,
            // fixed or unscaled update as DOTween offers.
            foreach (Tween t in active.ToArray())
            {
                if (!t.active || !t.isPlaying || t.isComplete) continue;
                float step = dt * t.timeScale;
                if (!t.delayComplete)
                {
                    t.elapsedDelay += step;
                    if (t.elapsedDelay < t.delay) continue;
                    step = t.elapsedDelay - t.delay;
                    t.elapsedDelay = t.delay;
                    t.delayComplete = true;
                }
                t.Goto(t.position + step, true);
            }
        }

        internal static int ForTarget(object target, Func<Tween, bool> action)
        {
            int n = 0;
            foreach (Tween t in active.ToArray())
                if (t.active && (ReferenceEquals(t.target, target) || (!(target is UnityEngine.Object) && Equals(t.target, target))) && action(t)) n++;
            return n;
        }

        // Goes to the end (OnComplete fires, OnStart does not); an auto-kill tween is then killed.
        internal static bool Complete(Tween t)
        {
            if (!t.active || t.parent != null || t.isComplete) return false;
            t.delayComplete = true;
            t.Goto(t.duration, false);
            return true;
        }

        internal static bool Kill(Tween t, bool complete)
        {
            if (t == null || !t.active || t.parent != null) return false;
            if (complete) Complete(t);
            if (t.active) Despawn(t);
            return true;
        }

        // Removes the tween (and a Sequence's nested tweens) and fires OnKill.
        internal static void Despawn(Tween t)
        {
            if (!t.active) return;
            t.active = false;
            t.isPlaying = false;
            active.Remove(t);
            if (t is Sequence s)
                foreach (Tween n in s.Nested) Despawn(n);
            Fire(t.onKill);
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null) return;
            if (!DOTween.useSafeMode) { callback(); return; }
            try { callback(); }
            catch (Exception e) { SafeModeError(e); }
        }

        internal static void SafeModeError(Exception e)
        {
            if (!DOTween.useSafeMode) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
            Debug.LogWarning("DOTween: an error inside a tween was taken care of (" + e.TargetSite + ") ► " + e.Message + "\n\n" + e.StackTrace);
        }
    }
}
