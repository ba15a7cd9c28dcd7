// Replacement for DOTween (DG.Tweening): the ease curves (Robert Penner's equations, as DOTween evaluates them) and an AnimationCurve ease.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        /// <summary>
        /// There is no Flash, InFlash, OutFlash or InOutFlash here, unlike DOTween's Ease.
        /// </summary>
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce
    }
}

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        private const float PiOver2 = (float)(Math.PI * 0.5);
        private const float TwoPi = (float)(Math.PI * 2);

        // The eased share (0..1, overshooting for Back/Elastic) at `time` of `duration`; a curve, when given, is read over its own time span.
        public static float Evaluate(Ease easeType, AnimationCurve curve, float time, float duration, float overshootOrAmplitude, float period)
        {
            if (duration <= 0f) return 1f;
            if (curve != null)
            {
                Keyframe[] keys = curve.keys;
                float span = keys.Length == 0 ? 1f : keys[keys.Length - 1].time;
                return curve.Evaluate(time / duration * span);
            }
            return Evaluate(easeType, time, duration, overshootOrAmplitude, period);
        }

        public static float Evaluate(Ease easeType, float time, float duration, float overshootOrAmplitude, float period)
        {
            if (duration <= 0f) return 1f;
            float s = overshootOrAmplitude;
            switch (easeType)
            {
                case Ease.Linear: return time / duration;
                case Ease.InSine: return -(float)Math.Cos(time / duration * PiOver2) + 1f;
                case Ease.OutSine: return (float)Math.Sin(time / duration * PiOver2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * time / duration) - 1f);
                case Ease.InQuad: return (time /= duration) * time;
                case Ease.OutQuad: return -(time /= duration) * (time - 2f);
                case Ease.InOutQuad:
                    if ((time /= duration * 0.5f) < 1f) return 0.5f * time * time;
                    return -0.5f * ((--time) * (time - 2f) - 1f);
                case Ease.InCubic: return (time /= duration) * time * time;
                case Ease.OutCubic: return (time = time / duration - 1f) * time * time + 1f;
                case Ease.InOutCubic:
                    if ((time /= duration * 0.5f) < 1f) return 0.5f * time * time * time;
                    return 0.5f * ((time -= 2f) * time * time + 2f);
                case Ease.InQuart: return (time /= duration) * time * time * time;
                case Ease.OutQuart: return -((time = time / duration - 1f) * time * time * time - 1f);
                case Ease.InOutQuart:
                    if ((time /= duration * 0.5f) < 1f) return 0.5f * time * time * time * time;
                    return -0.5f * ((time -= 2f) * time * time * time - 2f);
                case Ease.InQuint: return (time /= duration) * time * time * time * time;
                case Ease.OutQuint: return (time = time / duration - 1f) * time * time * time * time + 1f;
                case Ease.InOutQuint:
                    if ((time /= duration * 0.5f) < 1f) return 0.5f * time * time * time * time * time;
                    return 0.5f * ((time -= 2f) * time * time * time * time + 2f);
                case Ease.InExpo: return time == 0f ? 0f : (float)Math.Pow(2, 10 * (time / duration - 1f));
                case Ease.OutExpo: return time == duration ? 1f : -(float)Math.Pow(2, -10 * time / duration) + 1f;
                case Ease.InOutExpo:
                    if (time == 0f) return 0f;
                    if (time == duration) return 1f;
                    if ((time /= duration * 0.5f) < 1f) return 0.5f * (float)Math.Pow(2, 10 * (time - 1f));
                    return 0.5f * (-(float)Math.Pow(2, -10 * --time) + 2f);
                case Ease.InCirc: return -((float)Math.Sqrt(1f - (time /= duration) * time) - 1f);
                case Ease.OutCirc: return (float)Math.Sqrt(1f - (time = time / duration - 1f) * time);
                case Ease.InOutCirc:
                    if ((time /= duration * 0.5f) < 1f) return -0.5f * ((float)Math.Sqrt(1f - time * time) - 1f);
                    return 0.5f * ((float)Math.Sqrt(1f - (time -= 2f) * time) + 1f);
                case Ease.InElastic:
                {
                    if (time == 0f) return 0f;
                    if ((time /= duration) == 1f) return 1f;
                    if (period == 0f) period = duration * 0.3f;
                    float s0 = ElasticShift(ref overshootOrAmplitude, period);
                    return -(overshootOrAmplitude * (float)Math.Pow(2, 10 * (time -= 1f)) * (float)Math.Sin((time * duration - s0) * TwoPi / period));
                }
                case Ease.OutElastic:
                {
                    if (time == 0f) return 0f;
                    if ((time /= duration) == 1f) return 1f;
                    if (period == 0f) period = duration * 0.3f;
                    float s1 = ElasticShift(ref overshootOrAmplitude, period);
                    return overshootOrAmplitude * (float)Math.Pow(2, -10 * time) * (float)Math.Sin((time * duration - s1) * TwoPi / period) + 1f;
                }
                case Ease.InOutElastic:
                {
                    if (time == 0f) return 0f;
                    if ((time /= duration * 0.5f) == 2f) return 1f;
                    if (period == 0f) period = duration * (0.3f * 1.5f);
                    float s2 = ElasticShift(ref overshootOrAmplitude, period);
                    if (time < 1f)
                        return -0.5f * (overshootOrAmplitude * (float)Math.Pow(2, 10 * (time -= 1f)) * (float)Math.Sin((time * duration - s2) * TwoPi / period));
                    return overshootOrAmplitude * (float)Math.Pow(2, -10 * (time -= 1f)) * (float)Math.Sin((time * duration - s2) * TwoPi / period) * 0.5f + 1f;
                }
                case Ease.InBack: return (time /= duration) * time * ((s + 1f) * time - s);
                case Ease.OutBack: return (time = time / duration - 1f) * time * ((s + 1f) * time + s) + 1f;
                case Ease.InOutBack:
                    if ((time /= duration * 0.5f) < 1f) return 0.5f * (time * time * (((s *= 1.525f) + 1f) * time - s));
                    return 0.5f * ((time -= 2f) * time * (((s *= 1.525f) + 1f) * time + s) + 2f);
                case Ease.InBounce: return BounceIn(time, duration);
                case Ease.OutBounce: return BounceOut(time, duration);
                case Ease.InOutBounce:
                    if (time < duration * 0.5f) return BounceIn(time * 2f, duration) * 0.5f;
                    return BounceOut(time * 2f - duration, duration) * 0.5f + 0.5f;
                default: // Unset and OutQuad: DOTween's default ease
                    return -(time /= duration) * (time - 2f);
            }
        }

        private static float ElasticShift(ref float amplitude, float period)
        {
            if (amplitude < 1f) { amplitude = 1f; return period / 4f; }
            return period / TwoPi * (float)Math.Asin(1f / amplitude);
        }

        private static float BounceIn(float time, float duration) => 1f - BounceOut(duration - time, duration);
        private static float BounceOut(float time, float duration)
        {
            if ((time /= duration) < 1f / 2.75f) return 7.5625f * time * time;
            if (time < 2f / 2.75f) return 7.5625f * (time -= 1.5f / 2.75f) * time + 0.75f;
            if (time < 2.5f / 2.75f) return 7.5625f * (time -= 2.25f / 2.75f) * time + 0.9375f;
            return 7.5625f * (time -= 2.625f / 2.75f) * time + 0.984375f;
        }
    }
}
