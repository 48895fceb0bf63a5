using System;

namespace Easing
{
    /// <summary>
    /// Robert Penner's easing equations. Each one takes the time t, the start value b, the change c and the duration d,
    /// and returns the eased value between b and b + c.
    /// </summary>
    public static class Ease
    {
        /// <summary>
        /// Returns the easing function for the given equation and type.
        /// </summary>
        public static EaseDelegate GetDelegate(EaseEquation equation, EaseType type)
        {
            switch (equation)
            {
                case EaseEquation.Back:
                    return Pick(type, BackIn, BackOut, BackInOut);
                case EaseEquation.Bounce:
                    return Pick(type, BounceIn, BounceOut, BounceInOut);
                case EaseEquation.Circ:
                    return Pick(type, CircIn, CircOut, CircInOut);
                case EaseEquation.Cubic:
                    return Pick(type, CubicIn, CubicOut, CubicInOut);
                case EaseEquation.Elastic:
                    return Pick(type, ElasticIn, ElasticOut, ElasticInOut);
                case EaseEquation.Expo:
                    return Pick(type, ExpoIn, ExpoOut, ExpoInOut);
                case EaseEquation.Quad:
                    return Pick(type, QuadIn, QuadOut, QuadInOut);
                case EaseEquation.Quart:
                    return Pick(type, QuartIn, QuartOut, QuartInOut);
                case EaseEquation.Quint:
                case EaseEquation.Strong:
                    return Pick(type, QuintIn, QuintOut, QuintInOut);
                case EaseEquation.Sine:
                    return Pick(type, SineIn, SineOut, SineInOut);
                default:
                    return Linear;
            }
        }

        private static EaseDelegate Pick(EaseType type, EaseDelegate easeIn, EaseDelegate easeOut, EaseDelegate easeInOut)
        {
            switch (type)
            {
                case EaseType.EaseIn:
                    return easeIn;
                case EaseType.EaseOut:
                    return easeOut;
                default:
                    return easeInOut;
            }
        }

        #region Linear

        private static double Linear(double t, double b, double c, double d)
        {
            return c * t / d + b;
        }

        #endregion

        #region Back

        private const double BackOvershoot = 1.70158;

        private static double BackIn(double t, double b, double c, double d)
        {
            double s = BackOvershoot;
            t /= d;
            return c * t * t * ((s + 1) * t - s) + b;
        }

        private static double BackOut(double t, double b, double c, double d)
        {
            double s = BackOvershoot;
            t = t / d - 1;
            return c * (t * t * ((s + 1) * t + s) + 1) + b;
        }

        private static double BackInOut(double t, double b, double c, double d)
        {
            double s = BackOvershoot * 1.525;
            t /= d / 2;
            if (t < 1)
            {
                return c / 2 * (t * t * ((s + 1) * t - s)) + b;
            }
            t -= 2;
            return c / 2 * (t * t * ((s + 1) * t + s) + 2) + b;
        }

        #endregion

        #region Bounce

        private static double BounceOut(double t, double b, double c, double d)
        {
            t /= d;
            if (t < 1 / 2.75)
            {
                return c * (7.5625 * t * t) + b;
            }
            if (t < 2 / 2.75)
            {
                t -= 1.5 / 2.75;
                return c * (7.5625 * t * t + 0.75) + b;
            }
            if (t < 2.5 / 2.75)
            {
                t -= 2.25 / 2.75;
                return c * (7.5625 * t * t + 0.9375) + b;
            }
            t -= 2.625 / 2.75;
            return c * (7.5625 * t * t + 0.984375) + b;
        }

        private static double BounceIn(double t, double b, double c, double d)
        {
            return c - BounceOut(d - t, 0, c, d) + b;
        }

        private static double BounceInOut(double t, double b, double c, double d)
        {
            if (t < d / 2)
            {
                return BounceIn(t * 2, 0, c, d) * 0.5 + b;
            }
            return BounceOut(t * 2 - d, 0, c, d) * 0.5 + c * 0.5 + b;
        }

        #endregion

        #region Circ

        private static double CircIn(double t, double b, double c, double d)
        {
            t /= d;
            return -c * (Math.Sqrt(1 - t * t) - 1) + b;
        }

        private static double CircOut(double t, double b, double c, double d)
        {
            t = t / d - 1;
            return c * Math.Sqrt(1 - t * t) + b;
        }

        private static double CircInOut(double t, double b, double c, double d)
        {
            t /= d / 2;
            if (t < 1)
            {
                return -c / 2 * (Math.Sqrt(1 - t * t) - 1) + b;
            }
            t -= 2;
            return c / 2 * (Math.Sqrt(1 - t * t) + 1) + b;
        }

        #endregion

        #region Cubic

        private static double CubicIn(double t, double b, double c, double d)
        {
            t /= d;
            return c * t * t * t + b;
        }

        private static double CubicOut(double t, double b, double c, double d)
        {
            t = t / d - 1;
            return c * (t * t * t + 1) + b;
        }

        private static double CubicInOut(double t, double b, double c, double d)
        {
            t /= d / 2;
            if (t < 1)
            {
                return c / 2 * t * t * t + b;
            }
            t -= 2;
            return c / 2 * (t * t * t + 2) + b;
        }

        #endregion

        #region Elastic

        private static double ElasticIn(double t, double b, double c, double d)
        {
            if (t == 0)
            {
                return b;
            }
            t /= d;
            if (t == 1)
            {
                return b + c;
            }
            double p = d * 0.3;
            double s = p / 4;
            t -= 1;
            return -(c * Math.Pow(2, 10 * t) * Math.Sin((t * d - s) * (2 * Math.PI) / p)) + b;
        }

        private static double ElasticOut(double t, double b, double c, double d)
        {
            if (t == 0)
            {
                return b;
            }
            t /= d;
            if (t == 1)
            {
                return b + c;
            }
            double p = d * 0.3;
            double s = p / 4;
            return c * Math.Pow(2, -10 * t) * Math.Sin((t * d - s) * (2 * Math.PI) / p) + c + b;
        }

        private static double ElasticInOut(double t, double b, double c, double d)
        {
            if (t == 0)
            {
                return b;
            }
            t /= d / 2;
            if (t == 2)
            {
                return b + c;
            }
            double p = d * (0.3 * 1.5);
            double s = p / 4;
            t -= 1;
            if (t < 0)
            {
                return -0.5 * (c * Math.Pow(2, 10 * t) * Math.Sin((t * d - s) * (2 * Math.PI) / p)) + b;
            }
            return c * Math.Pow(2, -10 * t) * Math.Sin((t * d - s) * (2 * Math.PI) / p) * 0.5 + c + b;
        }

        #endregion

        #region Expo

        private static double ExpoIn(double t, double b, double c, double d)
        {
            return t == 0 ? b : c * Math.Pow(2, 10 * (t / d - 1)) + b;
        }

        private static double ExpoOut(double t, double b, double c, double d)
        {
            return t == d ? b + c : c * (-Math.Pow(2, -10 * t / d) + 1) + b;
        }

        private static double ExpoInOut(double t, double b, double c, double d)
        {
            if (t == 0)
            {
                return b;
            }
            if (t == d)
            {
                return b + c;
            }
            t /= d / 2;
            if (t < 1)
            {
                return c / 2 * Math.Pow(2, 10 * (t - 1)) + b;
            }
            t -= 1;
            return c / 2 * (-Math.Pow(2, -10 * t) + 2) + b;
        }

        #endregion

        #region Quad

        private static double QuadIn(double t, double b, double c, double d)
        {
            t /= d;
            return c * t * t + b;
        }

        private static double QuadOut(double t, double b, double c, double d)
        {
            t /= d;
            return -c * t * (t - 2) + b;
        }

        private static double QuadInOut(double t, double b, double c, double d)
        {
            t /= d / 2;
            if (t < 1)
            {
                return c / 2 * t * t + b;
            }
            t -= 1;
            return -c / 2 * (t * (t - 2) - 1) + b;
        }

        #endregion

        #region Quart

        private static double QuartIn(double t, double b, double c, double d)
        {
            t /= d;
            return c * t * t * t * t + b;
        }

        private static double QuartOut(double t, double b, double c, double d)
        {
            t = t / d - 1;
            return -c * (t * t * t * t - 1) + b;
        }

        private static double QuartInOut(double t, double b, double c, double d)
        {
            t /= d / 2;
            if (t < 1)
            {
                return c / 2 * t * t * t * t + b;
            }
            t -= 2;
            return -c / 2 * (t * t * t * t - 2) + b;
        }

        #endregion

        #region Quint (Strong)

        private static double QuintIn(double t, double b, double c, double d)
        {
            t /= d;
            return c * t * t * t * t * t + b;
        }

        private static double QuintOut(double t, double b, double c, double d)
        {
            t = t / d - 1;
            return c * (t * t * t * t * t + 1) + b;
        }

        private static double QuintInOut(double t, double b, double c, double d)
        {
            t /= d / 2;
            if (t < 1)
            {
                return c / 2 * t * t * t * t * t + b;
            }
            t -= 2;
            return c / 2 * (t * t * t * t * t + 2) + b;
        }

        #endregion

        #region Sine

        private static double SineIn(double t, double b, double c, double d)
        {
            return -c * Math.Cos(t / d * (Math.PI / 2)) + c + b;
        }

        private static double SineOut(double t, double b, double c, double d)
        {
            return c * Math.Sin(t / d * (Math.PI / 2)) + b;
        }

        private static double SineInOut(double t, double b, double c, double d)
        {
            return -c / 2 * (Math.Cos(Math.PI * t / d) - 1) + b;
        }

        #endregion
    }
}
