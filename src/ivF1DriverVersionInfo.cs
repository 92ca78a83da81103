/*
 * Keeps the current and recommended client and server versions and turns them into compatibility
 * results. The recommended server version is fixed from constants when the object is created; the
 * other versions are set by callers. A missing version gives Unknown, and the overall level is the
 * less compatible of the client and server levels.
 */
using ivF1;

namespace ivF1
{
    public class ivF1DriverVersionInfo
    {
        /// <summary>
        /// These constants together form the recommended server version 3.0.2, with a fourth part
        /// of 0.
        /// </summary>
        public const int LAST_DRIVER_SERVER_VERSION_AA = 3;
        public const int LAST_DRIVER_SERVER_VERSION_BB = 0;
        public const int LAST_DRIVER_SERVER_VERSION_CC = 2;

        /// <summary>
        /// Null until a caller sets it, and server compatibility stays Unknown while it is null.
        /// </summary>
        public ivF1Version? CurrentServerVersion;
        public ivF1Version? CurrentClientVersion;
        public ivF1Version? RecommendedClientVersion;
        public ivF1Version RecommendedServerVersion;

        public ivF1DriverVersionInfo()
        {
            RecommendedServerVersion = new ivF1Version(LAST_DRIVER_SERVER_VERSION_AA
                                                       , LAST_DRIVER_SERVER_VERSION_BB
                                                       , LAST_DRIVER_SERVER_VERSION_CC
                                                       , 0);
        }

        public ivF1CompatibilityLevel GetGlobalCompatibilityLevel()
        {
            // The client and server levels are both worked out on each call and reduced to the
            // less compatible one.
            return ivF1VersionCompatibility.FindLessCompatible(GetClientCompatibilityLevel(), GetServerCompatibilityLevel());
        }

        public ivF1VersionCompatibility GetClientCompatibility()
        {
            // Both client versions must be set; if either is missing, the result is Unknown.
            if (!CurrentClientVersion.HasValue
                || !RecommendedClientVersion.HasValue)
            {
                return new ivF1VersionCompatibility(ivF1CompatibilityLevel.Unknown, ivF1CompatibilitySublevel.Unknown);
            }

            // The current version goes first here, while the server check passes the recommended
            // version first.
            return ivF1Version.GetCompatibility(CurrentClientVersion.Value, RecommendedClientVersion.Value, true, true);
        }

        public ivF1VersionCompatibility GetServerCompatibility()
        {
            if (!CurrentServerVersion.HasValue)
            {
                return new ivF1VersionCompatibility(ivF1CompatibilityLevel.Unknown, ivF1CompatibilitySublevel.Unknown);
            }

            return ivF1Version.GetCompatibility(RecommendedServerVersion, CurrentServerVersion.Value, true, false);
        }

        public ivF1CompatibilityLevel GetClientCompatibilityLevel()
        {
            ivF1VersionCompatibility? compatibility = GetClientCompatibility();
            return compatibility == null ? ivF1CompatibilityLevel.Unknown : compatibility.Value.Level;
        }

        public ivF1CompatibilityLevel GetServerCompatibilityLevel()
        {
            ivF1VersionCompatibility? compatibility = GetServerCompatibility();
            return compatibility == null ? ivF1CompatibilityLevel.Unknown : compatibility.Value.Level;
        }
    }
}
