// Replacement for DOTween (DG.Tweening): the DO... shortcuts on engine and UI objects (each tweens a real property of its target) and DOKill/DOPause/DOPlay by target.
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Plugins;

namespace DG.Tweening
{
    internal static class Lerp
    {
        internal static float F(float a, float b, float t) => a + (b - a) * t;
        internal static Vector2 V2(Vector2 a, Vector2 b, float t) => new Vector2(F(a.x, b.x, t), F(a.y, b.y, t));
        internal static Vector3 V3(Vector3 a, Vector3 b, float t) => new Vector3(F(a.x, b.x, t), F(a.y, b.y, t), F(a.z, b.z, t));
        internal static Color C(Color a, Color b, float t) => new Color(F(a.r, b.r, t), F(a.g, b.g, t), F(a.b, b.b, t), F(a.a, b.a, t));
        internal static float Snap(float v, bool snapping) => snapping ? (float)Math.Round(v) : v;
        internal static Vector2 Snap(Vector2 v, bool snapping) => snapping ? new Vector2(Snap(v.x, true), Snap(v.y, true)) : v;
        internal static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;

        // A tween of a value read with `get` at its start and written with `set` on every step.
        internal static Tweener To<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp) =>
            new Tweener(target, duration, () =>
            {
                T from = get();
                return share => set(lerp(from, end, share));
            });

        internal static Tweener Float(object target, Func<float> get, Action<float> set, float end, float duration) =>
            To(target, get, set, end, duration, F);
        internal static Tweener Color(object target, Func<Color> get, Action<Color> set, Color end, float duration) =>
            To(target, get, set, end, duration, C);

        // Only the alpha moves; the other channels stay as they are at each step.
        internal static Tweener Alpha(object target, Func<Color> get, Action<Color> set, float end, float duration) =>
            new Tweener(target, duration, () =>
            {
                float from = get().a;
                return share => { Color c = get(); c.a = F(from, end, share); set(c); };
            });
    }

    public static class ShortcutExtensions
    {
        // Transform
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Lerp.To(target, () => target.localPosition, v => target.localPosition = Lerp.Snap(v, snapping), endValue, duration, Lerp.V3);
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            Lerp.Float(target, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = Lerp.Snap(x, snapping); target.localPosition = p; }, endValue, duration);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            Lerp.Float(target, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = Lerp.Snap(y, snapping); target.localPosition = p; }, endValue, duration);
        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) =>
            Lerp.Float(target, () => target.localPosition.z, z => { Vector3 p = target.localPosition; p.z = Lerp.Snap(z, snapping); target.localPosition = p; }, endValue, duration);
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Lerp.To(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp.V3);
        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOScale(target, new Vector3(endValue, endValue, endValue), duration);

        // Fast takes the short way round on each axis; FastBeyond360 goes the full way; the Add modes rotate by endValue.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            new Tweener(target, duration, () =>
            {
                Quaternion fromQ = target.localRotation;
                Vector3 from = fromQ.eulerAngles;
                Vector3 change = endValue - from;
                if (mode == RotateMode.Fast)
                    change = new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z));
                return share =>
                {
                    if (mode == RotateMode.LocalAxisAdd) target.localRotation = fromQ * Quaternion.Euler(endValue * share);
                    else if (mode == RotateMode.WorldAxisAdd) target.localRotation = Quaternion.Euler(endValue * share) * fromQ;
                    else target.localRotation = Quaternion.Euler(from + change * share);
                };
            });

        private static float Shortest(float d)
        {
            d %= 360f;
            if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
            return d;
        }

        // Material
        public static Tweener DOColor(this Material target, Color endValue, float duration) =>
            Lerp.Color(target, () => target.color, c => target.color = c, endValue, duration);
        public static Tweener DOColor(this Material target, Color endValue, string property, float duration) =>
            Lerp.Color(target, () => target.GetColor(property), c => target.SetColor(property, c), endValue, duration);
        public static Tweener DOFade(this Material target, float endValue, float duration) =>
            Lerp.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        public static Tweener DOFade(this Material target, float endValue, string property, float duration) =>
            Lerp.Alpha(target, () => target.GetColor(property), c => target.SetColor(property, c), endValue, duration);
        public static Tweener DOFloat(this Material target, float endValue, string property, float duration) =>
            Lerp.Float(target, () => target.GetFloat(property), v => target.SetFloat(property, v), endValue, duration);

        // By target: the tweens whose target is this object
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOKill(this Material target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOPause(this Component target) => DOTween.Pause(target);
        public static int DOPause(this Material target) => DOTween.Pause(target);
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            Lerp.Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            Lerp.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        public static Tweener DOFade(this Image target, float endValue, float duration) => DOFade((Graphic)target, endValue, duration);
        public static Tweener DOFade(this RawImage target, float endValue, float duration) => DOFade((Graphic)target, endValue, duration);
        public static Tweener DOFade(this Text target, float endValue, float duration) => DOFade((Graphic)target, endValue, duration);

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            Lerp.Color(target, () => target.color, c => target.color = c, endValue, duration);
        public static Tweener DOColor(this Image target, Color endValue, float duration) => DOColor((Graphic)target, endValue, duration);
        public static Tweener DOColor(this RawImage target, Color endValue, float duration) => DOColor((Graphic)target, endValue, duration);
        public static Tweener DOColor(this Text target, Color endValue, float duration) => DOColor((Graphic)target, endValue, duration);

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            Lerp.To(target, () => target.anchoredPosition, v => target.anchoredPosition = Lerp.Snap(v, snapping), endValue, duration, Lerp.V2);
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            Lerp.Float(target, () => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(Lerp.Snap(x, snapping), target.anchoredPosition.y), endValue, duration);
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            Lerp.Float(target, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, Lerp.Snap(y, snapping)), endValue, duration);

        // Types the end text over the current one, character by character.
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true,
            ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null) =>
            Lerp.To(target, () => target.text, s => target.text = s, endValue ?? "", duration, StringPlugin.Evaluate);
    }
}
