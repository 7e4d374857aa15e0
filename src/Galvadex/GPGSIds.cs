/*
 * Defines compile-time string constants for the ids of achievements, a package and one
 * leaderboard, so other code can use a C# name instead of repeating the literal. Because each
 * value is const, it is copied into calling code when that code compiles, so changing a value
 * means rebuilding those callers.
 */
namespace Galvadex {
    public static class GPGSIds {
        /* IDS */
        public const string achievement_sharp_shooter = "ACHIEVEMENT_SHARP_SHOOTER_ID";
        public const string achievement_young_blood = "ACHIEVEMENT_YOUNG_BLOOD_ID";
        /// <summary>
        /// Unlike the fields around it, this value names a package, not an achievement.
        /// </summary>
        public const string package_name = "PACKAGE_NAME";
        public const string achievement_unstoppable = "ACHIEVEMENT_UNSTOPPABLE_ID";
        public const string achievement_junior_rambo = "ACHIEVEMENT_JUNIOR_RAMBO_ID";
        public const string achievement_ultra_sharp_shooter = "ACHIEVEMENT_ULTRA_SHARP_SHOOTER_ID";
        public const string achievement_trigger_happy = "ACHIEVEMENT_TRIGGER_HAPPY_ID";
        public const string achievement_impossible = "ACHIEVEMENT_IMPOSSIBLE_ID";
        public const string achievement_action_hero = "ACHIEVEMENT_ACTION_HERO_ID";
        public const string achievement_elite_sharp_shooter = "ACHIEVEMENT_ELITE_SHARP_SHOOTER_ID";
        public const string achievement_nothing_is_impossible = "ACHIEVEMENT_NOTHING_IS_IMPOSSIBLE_ID";
        public const string achievement_old_soldier_no_dey_die = "ACHIEVEMENT_OLD_SOLDIER_NO_DEY_DIE_ID";
        public const string achievement_shooter = "ACHIEVEMENT_SHOOTER_ID";
        /// <summary>
        /// The field name and its value follow different naming patterns, and callers see only the
        /// value.
        /// </summary>
        public const string leaderboard_galvadex = "LEADERBOARD_ID";
    }
}
