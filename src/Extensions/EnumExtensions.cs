namespace Extensions {
    using System;

    public static class EnumExtensions {
        /// <summary>
        /// Whether a flags value holds every flag of the other.
        /// </summary>
        public static bool Has<T>(this T value, T flags) where T : struct, Enum {
            return value.HasFlag(flags);
        }
    }
}
