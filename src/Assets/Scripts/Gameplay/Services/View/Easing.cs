/*
 * Maps a progress value k, normally from 0 to 1, to an eased value. Each nested class gives the
 * In, Out and InOut curve of one family, and GetEasingFunc picks one function by its EasingFunc
 * value. In curves start slow and Out curves end slow. Most InOut curves run a doubled k through
 * an In shape over the first half and an Out shape over the second, each at half height. Most
 * curves map 0 to 0 and 1 to 1, while Back and Elastic go past that range in between.
 */
using System;
using UnityEngine;

public class Easing
{
    public class Quadratic
    {
        public static float In(float k)
        {
            return k * k;
        }

        public static float Out(float k)
        {
            return k * (2f - k);
        }

        public static float InOut(float k)
        {
            // k is doubled in place. Below 1 it is the first half; otherwise --k shifts it before
            // (k - 2f) is read. For k=0.75: 1.5, then 0.5, then -0.5*(0.5*(-1.5)-1)=0.875.
            if ((k *= 2f) < 1f) return 0.5f * k * k;

            return -0.5f * (--k * (k - 2f) - 1f);

        }

    }

    public class Cubic
    {
        public static float In(float k)
        {
            return k * k * k;
        }

        public static float Out(float k)
        {
            // The k -= 1f runs before the later k factors read k. So k=0.5 gives 1 + (-0.5)³ =
            // 0.875.
            return 1f + ((k -= 1f) * k * k);
        }

        public static float InOut(float k)
        {
            if ((k *= 2f) < 1f) return 0.5f * k * k * k;

            // The second half shifts the doubled k from [1,2) down to [-1,0). k=0.75 doubles to
            // 1.5, becomes -0.5, and 0.5*(-0.125+2)=0.9375.
            return 0.5f * ((k -= 2f) * k * k + 2f);

        }

    }

    public class Quartic
    {
        public static float In(float k)
        {
            return k * k * k * k;
        }

        public static float Out(float k)
        {
            // The shifted k is raised to an even power, so the term is subtracted rather than
            // added. k=0.5 gives 1 - 0.0625 = 0.9375.
            return 1f - ((k -= 1f) * k * k * k);
        }

        public static float InOut(float k)
        {
            if ((k *= 2f) < 1f) return 0.5f * k * k * k * k;


            return -0.5f * ((k -= 2f) * k * k * k - 2f);
        }
    }

    public class Quintic
    {

        public static float In(float k)
        {
            return k * k * k * k * k;
        }

        public static float Out(float k)
        {

            return 1f + ((k -= 1f) * k * k * k * k);
        }

        public static float InOut(float k)
        {
            if ((k *= 2f) < 1f) return 0.5f * k * k * k * k * k;

            return 0.5f * ((k -= 2f) * k * k * k * k + 2f);
        }

    }

    public class Sinusoidal
    {
        public static float In(float k)
        {
            return 1f - Mathf.Cos(k * Mathf.PI / 2f);
        }

        public static float Out(float k)
        {
            return Mathf.Sin(k * Mathf.PI / 2f);

        }

        public static float InOut(float k)
        {
            // A half cosine wave over the whole range. k=0.5 gives 0.5*(1-cos(π/2)) = 0.5.
            return 0.5f * (1f - Mathf.Cos(Mathf.PI * k));
        }

    }

    public class Exponential
    {
        public static float In(float k)
        {
            // 1024 is 2^10, so this is 2^(10(k-1)). At k=0 that is 2^-10, about 0.001, so the k==0
            // test forces an exact 0.
            return k == 0f ? 0f : Mathf.Pow(1024f, k - 1f);
        }

        public static float Out(float k)
        {
            // 1 - 2^(-10k) only reaches about 0.999 at k=1, hence the exact check.
            return k == 1f ? 1f : 1f - Mathf.Pow(2f, -10f * k);
        }

        public static float InOut(float k)
        {

            if (k == 0f) return 0f;

            if (k == 1f) return 1f;

            // For k=0.25 the doubled k is 0.5, and 0.5*1024^(-0.5) = 0.5/32 = 0.015625.
            if ((k *= 2f) < 1f) return 0.5f * Mathf.Pow(1024f, k - 1f);

            return 0.5f * (-Mathf.Pow(2f, -10f * (k - 1f)) + 2f);

        }


    }

    public class Circular
    {
        public static float In(float k)
        {
            // A quarter-circle arc. For k outside [-1,1] the root argument is negative and
            // Mathf.Sqrt returns NaN.
            return 1f - Mathf.Sqrt(1f - k * k);
        }

        public static float Out(float k)
        {
            return Mathf.Sqrt(1f - ((k -= 1f) * k));
        }

        public static float InOut(float k)
        {
            if ((k *= 2f) < 1f) return -0.5f * (Mathf.Sqrt(1f - k * k) - 1);
            return 0.5f * (Mathf.Sqrt(1f - (k -= 2f) * k) + 1f);
        }

    }

    public class Elastic
    {
        public static float In(float k)
        {
            if (k == 0f) return 0f;
            if (k == 1f) return 1f;

            // k is shifted to k-1 before the sine, so the factor 2^(10(k-1)) grows toward the end.
            // The sine repeats every 0.4 of k.
            return -(Mathf.Pow(2f, 10f * (k -= 1f)) * Mathf.Sin((k - 0.1f) * (2f * Mathf.PI) / 0.4f));
        }

        public static float Out(float k)
        {
            if (k == 0f) return 0f;
            if (k == 1f) return 1f;

            // At k=0.1 the sine term is 0, so the result is exactly 1. The curve swings around 1
            // with shrinking amplitude.
            return Mathf.Pow(2f, -10f * k) * Mathf.Sin((k - 0.1f) * (2f * Mathf.PI) / 0.4f) + 1;

        }

        public static float InOut(float k)
        {
            if ((k *= 2f) < 1f) return -0.5f * Mathf.Pow(2f, 10f * (k -= 1f)) * Mathf.Sin((k - 0.1f) * (2f * Mathf.PI) / 0.4f);

            return Mathf.Pow(2f, -10f * (k -= 1f)) * Mathf.Sin((k - 0.1f) * (2f * Mathf.PI) / 0.4f) * 0.5f + 1f;
        }
    }

    public class Back
    {
        /// <summary>
        /// s sets how far In dips below 0 and Out overshoots 1; s2 is the larger value used by
        /// InOut. With s, In(0.5) = 0.25*(2.70158*0.5-1.70158) ≈ -0.088.
        /// </summary>
        static float s = 1.70158f;
        static float s2 = s * 1.525f;
        public static float In(float k)
        {
            return k * k * ((s + 1f) * k - s);
        }

        public static float Out(float k)
        {
            return (k -= 1f) * k * ((s + 1f) * k + s) + 1f;
        }

        public static float InOut(float k)
        {
            if ((k *= 2f) < 1) return 0.5f * (k * k * ((s2 + 1f) * k - s2));
            return 0.5f * ((k -= 2f) * k * ((s2 + 1f) * k + s2) + 2f);
        }

    }

    public class Bounce
    {
        public static float In(float k)
        {
            // Mirror image of Out. For example, k=0.25 returns 1 - Out(0.75).
            return 1f - Out(1f - k);
        }

        public static float Out(float k)
        {
            // Four parabolas split at 1/2.75, 2/2.75 and 2.5/2.75. 7.5625 is 2.75², so each arc
            // reaches 1 at its branch edges. For k=0.5 (second branch): 0.5-1.5/2.75 ≈ -0.0455,
            // and 7.5625*0.00207+0.75 = 0.765625.
            if (k < (1f / 2.75f))
            {
                return 7.5625f * k * k;

            }
            else if (k < (2f / 2.75f))
            {
                return 7.5625f * (k -= (1.5f / 2.75f)) * k + 0.75f;

            }
            else if (k < (2.5f / 2.75f))
            {
                return 7.5625f * (k -= (2.25f / 2.75f)) * k + 0.9375f;

            }
            else
            {
                return 7.5625f * (k -= (2.625f / 2.75f)) * k + 0.984375f;

            }
        }

        public static float InOut(float k)
        {
            // Each half runs In or Out on a doubled k and is scaled into half of the output range.
            return k < 0.5f ? In(k * 2f) * 0.5f : Out(k * 2f - 1f) * 0.5f + 0.5f;

        }
    }

    public static float Linear(float k)
    {
        return k;
    }

    /// <summary>
    /// Returns the method itself as a delegate. An EasingFunc value without a case throws
    /// NotImplementedException.
    /// </summary>
    public static Func<float, float> GetEasingFunc(EasingFunc func)
    {
        switch (func)
        {
            case EasingFunc.Linear:
                return Linear;
            case EasingFunc.QuadraticIn:
                return Quadratic.In;
            case EasingFunc.QuadraticOut:
                return Quadratic.Out;
            case EasingFunc.QuadraticInOut:
                return Quadratic.InOut;
            case EasingFunc.CubicIn:
                return Cubic.In;
            case EasingFunc.CubicOut:
                return Cubic.Out;
            case EasingFunc.CubicInOut:
                return Cubic.InOut;
            case EasingFunc.QuarticIn:
                return Quartic.In;
            case EasingFunc.QuarticOut:
                return Quartic.Out;
            case EasingFunc.QuarticInOut:
                return Quartic.InOut;
            case EasingFunc.QuinticIn:
                return Quintic.In;
            case EasingFunc.QuinticOut:
                return Quintic.Out;
            case EasingFunc.QuinticInOut:
                return Quintic.InOut;
            case EasingFunc.SinusoidalIn:
                return Sinusoidal.In;
            case EasingFunc.SinusoidalOut:
                return Sinusoidal.Out;
            case EasingFunc.SinusoidalInOut:
                return Sinusoidal.InOut;
            case EasingFunc.CircularIn:
                return Circular.In;
            case EasingFunc.CircularOut:
                return Circular.Out;
            case EasingFunc.CircularInOut:
                return Circular.InOut;
            case EasingFunc.ElasticIn:
                return Elastic.In;
            case EasingFunc.ElasticOut:
                return Elastic.Out;
            case EasingFunc.ElasticInOut:
                return Elastic.InOut;
            case EasingFunc.BackIn:
                return Back.In;
            case EasingFunc.BackOut:
                return Back.Out;
            case EasingFunc.BackInOut:
                return Back.InOut;
            case EasingFunc.BounceIn:
                return Bounce.In;
            case EasingFunc.BounceOut:
                return Bounce.Out;
            case EasingFunc.BounceInOut:
                return Bounce.InOut;
            default:
                throw new NotImplementedException();
        }
    }
}
