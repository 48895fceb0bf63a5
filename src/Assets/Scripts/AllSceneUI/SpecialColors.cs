/*
 * Static palette of named colours shared across scenes, plus a lookup that maps each Allegiance to
 * its team colour. Color is a struct, so every read hands the caller an independent value that it
 * can change freely.
 */
using UnityEngine;

namespace SolroRel
{
    public static class SpecialColors
    {
        public static Color HeroBlue
        {
            get
            {
                return new Color(0, 0.333f, 1, 1);
            }
        }

        public static Color ConsulRed
        {
            get
            {
                return new Color(1, 0, 0, 1);
            }
        }

        public static Color NeutralYellow
        {
            get
            {
                return Color.yellow;
            }
        }

        public static Color Yellow
        {
            get
            {
                // Components are byte values scaled to 0..1: green is 178/255 ≈ 0.698 and blue is
                // 40/255 ≈ 0.157, which gives an orange-tinted yellow.
                return new Color(1, 178f/255f, 40f/255f, 1);
            }
        }

        public static Color Red
        {
            get
            {
                return Color.red;
            }
        }

        public static Color Blue
        {
            get
            {
                return Color.blue;
            }
        }

        public static Color Green
        {
            get
            {
                return Color.green;
            }
        }

        public static Color Purple
        {
            get
            {
                // Red is 128/255 ≈ 0.502 with full blue, which gives a violet purple.
                return new Color(128f/255f, 0, 1, 1);
            }
        }

        public static Color MovementZone
        {
	        
            get {
				return new Color(1f, 1f, 1f, 1f);
			}
        }

        public static Color GetAllegianceColor(Allegiance allegiance)
        {
            switch (allegiance)
            {
                case Allegiance.Heroes:
                    return SpecialColors.HeroBlue;

                case Allegiance.Consul:
                    return SpecialColors.ConsulRed;

                // Any allegiance other than Heroes or Consul falls through to neutral yellow,
                // including any enum value not listed here.
                default:
                    return SpecialColors.NeutralYellow;
            }
        }
    }
}
