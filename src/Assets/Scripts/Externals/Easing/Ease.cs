using System;

namespace Easing
{
    /// <summary>
    /// Robert Penner's easing equations. Each one takes the time t, the start value b, the change c and the duration d,
    /// and returns the eased value between b and b + c. An equation is written once as its ease-in curve on [0, 1];
    /// the ease-out curve mirrors it and the ease-in-out curve joins the two halves.
    /// </summary>
    public static class Ease
    {
        private const double BackOvershoot = 1.70158;
        private const double ElasticPeriod = 0.3;

        /// <summary>
        /// Returns the easing function for the given equation and type.
        /// </summary>
        public static EaseDelegate GetDelegate(EaseEquation equation, EaseType type)
        {
            Func<double, double> easeIn = EaseInCurve(equation);

            switch (type)
            {
                case EaseType.EaseIn:
                    return (t, b, c, d) => c * easeIn(t / d) + b;
                case EaseType.EaseOut:
                    return (t, b, c, d) => c * (1 - easeIn(1 - t / d)) + b;
                default:
                    return (t, b, c, d) =>
                    {
                        double x = t / d;
                        return x < 0.5 ? c / 2 * easeIn(2 * x) + b : c * (1 - easeIn(2 - 2 * x) / 2) + b;
                    };
            }
        }

        private static Func<double, double> EaseInCurve(EaseEquation equation)
        {
            switch (equation)
            {
                case EaseEquation.Back:
                    return x => x * x * ((BackOvershoot + 1) * x - BackOvershoot);
                case EaseEquation.Bounce:
                    return x => 1 - BounceOut(1 - x);
                case EaseEquation.Circ:
                    return x => 1 - Math.Sqrt(1 - x * x);
                case EaseEquation.Cubic:
                    return x => x * x * x;
                case EaseEquation.Elastic:
                    return x => x <= 0 || x >= 1 ? x : -Math.Pow(2, 10 * (x - 1)) * Math.Sin((x - 1 - ElasticPeriod / 4) * 2 * Math.PI / ElasticPeriod);
                case EaseEquation.Expo:
                    return x => x <= 0 ? 0 : Math.Pow(2, 10 * (x - 1));
                case EaseEquation.Quad:
                    return x => x * x;
                case EaseEquation.Quart:
                    return x => x * x * x * x;
                case EaseEquation.Quint:
                case EaseEquation.Strong:
                    return x => x * x * x * x * x;
                case EaseEquation.Sine:
                    return x => 1 - Math.Cos(x * Math.PI / 2);
                default:
                    return x => x;
            }
        }

        private static double BounceOut(double x)
        {
            if (x < 1 / 2.75)
                return 7.5625 * x * x;
            if (x < 2 / 2.75)
                return 7.5625 * (x -= 1.5 / 2.75) * x + 0.75;
            if (x < 2.5 / 2.75)
                return 7.5625 * (x -= 2.25 / 2.75) * x + 0.9375;
            return 7.5625 * (x -= 2.625 / 2.75) * x + 0.984375;
        }
    }
}
