// Stands in for HOTween's ease equations (Holoville.HOTween.Core.Easing): Robert Penner's curves, as HOTween uses
// them, on a time fraction 0..1 (elastic: HOTween's default period; back: its default overshoot 1.70158).
using System;

namespace Holoville.HOTween.Core
{
    /// <summary>
    /// Maps a time fraction from 0 to 1 to an eased fraction in one method. HOTween instead gives
    /// each family of curves its own class, whose methods take the time, start value, change and
    /// duration and return the tweened value. Here the start is fixed at 0, the change at 1 and the
    /// duration at 1. Tweener passes the result straight to the path plugin as a fraction of the
    /// path, and back and elastic curves can go outside 0..1.
    /// </summary>
    internal static class Easing
    {
        const double HalfPi = Math.PI / 2, TwoPi = Math.PI * 2, Overshoot = 1.70158;

        internal static float Apply(EaseType ease, float time)
        {
            double t = time;
            switch (ease)
            {
                case EaseType.EaseInSine: return (float)(1 - Math.Cos(t * HalfPi));
                case EaseType.EaseOutSine: return (float)Math.Sin(t * HalfPi);
                case EaseType.EaseInOutSine: return (float)(-0.5 * (Math.Cos(Math.PI * t) - 1));
                case EaseType.EaseInQuad: return (float)(t * t);
                case EaseType.EaseOutQuad: return (float)(-t * (t - 2));
                case EaseType.EaseInOutQuad: return InOut(t, 2);
                case EaseType.EaseInCubic: return (float)(t * t * t);
                case EaseType.EaseOutCubic: return (float)(1 + Math.Pow(t - 1, 3));
                case EaseType.EaseInOutCubic: return InOut(t, 3);
                case EaseType.EaseInQuart: return (float)Math.Pow(t, 4);
                case EaseType.EaseOutQuart: return (float)(1 - Math.Pow(t - 1, 4));
                case EaseType.EaseInOutQuart: return InOut(t, 4);
                case EaseType.EaseInQuint: return (float)Math.Pow(t, 5);
                case EaseType.EaseOutQuint: return (float)(1 + Math.Pow(t - 1, 5));
                case EaseType.EaseInOutQuint: return InOut(t, 5);
                case EaseType.EaseInExpo: return t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case EaseType.EaseOutExpo: return t == 1 ? 1 : (float)(1 - Math.Pow(2, -10 * t));
                case EaseType.EaseInOutExpo:
                    if (t == 0 || t == 1) return (float)t;
                    t *= 2;
                    return (float)(t < 1 ? 0.5 * Math.Pow(2, 10 * (t - 1)) : 0.5 * (2 - Math.Pow(2, -10 * (t - 1))));
                case EaseType.EaseInCirc: return (float)(1 - Math.Sqrt(1 - t * t));
                case EaseType.EaseOutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case EaseType.EaseInOutCirc:
                    t *= 2;
                    if (t < 1) return (float)(-0.5 * (Math.Sqrt(1 - t * t) - 1));
                    t -= 2;
                    return (float)(0.5 * (Math.Sqrt(1 - t * t) + 1));
                case EaseType.EaseInElastic:
                {
                    if (t == 0 || t == 1) return (float)t;
                    double p = 0.3, s = p / 4;
                    t -= 1;
                    return (float)-(Math.Pow(2, 10 * t) * Math.Sin((t - s) * TwoPi / p));
                }
                case EaseType.EaseOutElastic:
                {
                    if (t == 0 || t == 1) return (float)t;
                    double p = 0.3, s = p / 4;
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - s) * TwoPi / p) + 1);
                }
                case EaseType.EaseInOutElastic:
                {
                    if (t == 0 || t == 1) return (float)t;
                    double p = 0.45, s = p / 4;
                    t = t * 2 - 1;
                    if (t < 0) return (float)(-0.5 * Math.Pow(2, 10 * t) * Math.Sin((t - s) * TwoPi / p));
                    return (float)(0.5 * Math.Pow(2, -10 * t) * Math.Sin((t - s) * TwoPi / p) + 1);
                }
                case EaseType.EaseInBack: return (float)(t * t * ((Overshoot + 1) * t - Overshoot));
                case EaseType.EaseOutBack: t -= 1; return (float)(t * t * ((Overshoot + 1) * t + Overshoot) + 1);
                case EaseType.EaseInOutBack:
                {
                    double s = Overshoot * 1.525;
                    t *= 2;
                    if (t < 1) return (float)(0.5 * (t * t * ((s + 1) * t - s)));
                    t -= 2;
                    return (float)(0.5 * (t * t * ((s + 1) * t + s) + 2));
                }
                case EaseType.EaseInBounce: return 1 - BounceOut(1 - t);
                case EaseType.EaseOutBounce: return BounceOut(t);
                case EaseType.EaseInOutBounce:
                    return t < 0.5 ? (1 - BounceOut(1 - t * 2)) * 0.5f : BounceOut(t * 2 - 1) * 0.5f + 0.5f;
                default: return (float)t;   // Linear; AnimationCurve with no curve given
            }
        }

        // The in-out curve of t^power.
        static float InOut(double t, int power)
        {
            if (t < 0.5) return (float)(Math.Pow(2, power - 1) * Math.Pow(t, power));
            return (float)(1 - Math.Pow(2, power - 1) * Math.Pow(1 - t, power));
        }

        static float BounceOut(double t)
        {
            if (t < 1 / 2.75) return (float)(7.5625 * t * t);
            if (t < 2 / 2.75) { t -= 1.5 / 2.75; return (float)(7.5625 * t * t + 0.75); }
            if (t < 2.5 / 2.75) { t -= 2.25 / 2.75; return (float)(7.5625 * t * t + 0.9375); }
            t -= 2.625 / 2.75;
            return (float)(7.5625 * t * t + 0.984375);
        }
    }
}
