namespace Extensions {
    using System;

    public static class EnumExtensions {
        /// <summary>
        /// Whether a flags value holds every flag of the other, which holds one at least.
        /// </summary>
        public static bool Has<T>(this T value, T flags) where T : struct, Enum {
            return !flags.Equals(default(T)) && value.HasFlag(flags);
        }
    }
}
