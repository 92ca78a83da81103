namespace ivF1 {
    
    
    /// <summary>
    /// Struct that represents version compatibility information.
    /// </summary>
    public struct ivF1VersionCompatibility {

        /// <summary>
        /// Overall compatibility level; combine several levels with FindLessCompatible rather than
        /// comparing enum values directly.
        /// </summary>
        public ivF1CompatibilityLevel Level;

        /// <summary>
        /// Says which side must be updated to recover compatibility; None when nothing is needed.
        /// </summary>
        public ivF1CompatibilitySublevel Sublevel;

        public ivF1VersionCompatibility(ivF1CompatibilityLevel level, ivF1CompatibilitySublevel sublevel) {
            Level = level;
            Sublevel = sublevel;
        }

        /// <summary>
        /// Returns the less compatible compatibility level between the parameters.
        /// Make a reduce on the parameters.
        /// </summary>
        public static ivF1CompatibilityLevel FindLessCompatible(ivF1CompatibilityLevel left, params ivF1CompatibilityLevel[] rest) {
            // Folds the levels left to right, so with an empty rest array the result is left
            // itself.
            ivF1CompatibilityLevel less = left;
            foreach (var right in rest) {
                less = GetLessCompatible(less, right);
            }
            return less;
        }

        /// <summary>
        /// Ranks known levels as Compatible above LackOfFunctionality above Incompatible; Unknown
        /// counts as most compatible and loses to any known level. Example: (LackOfFunctionality,
        /// Incompatible) gives Incompatible, and (Unknown, Compatible) gives Compatible.
        /// </summary>
        private static ivF1CompatibilityLevel GetLessCompatible(ivF1CompatibilityLevel left, ivF1CompatibilityLevel right) {
            // If left is unknown, then right is the less compatible (may be unknown too).
            if (left == ivF1CompatibilityLevel.Unknown) {
                return right;
            }
            // At this point, left is known, so if right is unknown then left is the less compatible.
            if (right == ivF1CompatibilityLevel.Unknown) {
                return left;
            }
            // Left and right are known, let's find the less compatible between them.
            switch (left) {
                // Compatible never beats another known level, so the other side is the answer.
                case ivF1CompatibilityLevel.Compatible:
                    return right;
                case ivF1CompatibilityLevel.LackOfFunctionality:
                    if (right == ivF1CompatibilityLevel.Compatible) {
                        return left;
                    }
                    return right;
                // Incompatible, or any level added later, wins against everything known.
                default:
                    return left;
            }
        }
    }

    /// <summary>
    /// Version data for this layer; the compatibility queries below always report full
    /// compatibility.
    /// </summary>
    public class ivVersionInfo {

        /// <summary>
        /// Product version.
        /// </summary>
        public string ProductVersion;

        public ivVersionInfo() { }

        /// <summary>
        /// Returns the value in ProductVersion property.
        /// </summary>
        /// <returns>Product version.</returns>
        public override string ToString() {
            return ProductVersion;
        }

        /// <summary>
        /// Gets the global compatibility level.
        /// </summary>
        public ivF1CompatibilityLevel GetGlobalCompatibilityLevel() {
            // Fixed result; it does not look at ProductVersion.
            return ivF1CompatibilityLevel.Compatible;
        }

        /// <summary>
        /// Returns ivVersionCompatibility information.
        /// </summary>
        /// <returns>ivVersionCompatibility information.</returns>
        public ivF1VersionCompatibility GetCompatibility() {
            return new ivF1VersionCompatibility(ivF1CompatibilityLevel.Compatible, ivF1CompatibilitySublevel.None);
        }

    }
}
