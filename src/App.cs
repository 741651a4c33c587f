using System;
using System.Reflection;

namespace HMCS
{
    /// <summary>
    /// A static class which stores application properties.
    /// </summary>
    public static class App
    {
        /// <summary>
        /// Holds the original assembly name.
        /// </summary>
        private static string m_zAssemblyName;

        /// <summary>
        /// Holds the application publicly known name.
        /// </summary>
        private static string m_zName;

        /// <summary>
        /// Holds true if 64-bit, false if 32-bit.
        /// </summary>
        private static bool m_fAppMode64bit = false;

        /// <summary>
        /// Holds the value of the OS's major and minor versions.
        /// </summary>
        private static int m_iOSVersion;

        /// <summary>
        /// Holds the OS version name.
        /// </summary>
        private static string m_zOSVersion;

        /// <summary>
        /// Initializes the assembly name, application name, and also detects
        /// if the application is running in 64-bit mode or 32-bit mode.
        /// </summary>
        static App()
        {
            // Get Assembly Name
            m_zAssemblyName = Assembly.GetExecutingAssembly().GetName().Name;

            // Set App Name
            m_zName = "HMCS";

            // Detect if AMD64 is being used for the Assembly Architecture Type

            if (IntPtr.Size == 8)
            { m_fAppMode64bit = true; }

            // Detect the OS Windows Version

            m_iOSVersion = (Environment.OSVersion.Version.Major * 10) + Environment.OSVersion.Version.Minor;

            // The version is packed as major * 10 + minor, e.g. 6.1 becomes 61. A minor of 10 or
            // more would overlap the next major. Any unlisted pair, such as 6.2 giving 62, falls
            // to "unsupported". The IntPtr.Size test above reflects the process, so a 32-bit
            // process on 64-bit Windows reports false.
            switch (m_iOSVersion)
            {
                case 51: { m_zOSVersion = "Windows XP"; } break;
                case 52: { m_zOSVersion = "Windows 2003"; } break;
                case 60: { m_zOSVersion = "Windows Vista"; } break;
                case 61: { m_zOSVersion = "Windows 7"; } break;
                // OSVersion still holds the packed number; only the display name is generic.
                default: { m_zOSVersion = "unsupported"; } break;
            }
        }

        /// <summary>
        /// Read-only property to return the original assembly name.
        /// </summary>
        public static string AssemblyName
        { get { return m_zAssemblyName; } }

        /// <summary>
        /// Read-only property to return the application's recognizable name.
        /// </summary>
        public static string Name
        { get { return m_zName; } }

        /// <summary>
        /// Read-only property to return true if HMCS is running in 64-bit mode.
        /// </summary>
        public static bool OS64Bit
        { get { return m_fAppMode64bit; } }

        /// <summary>
        /// Read-only property to return the OS version.
        /// </summary>
        public static int OSVersion
        { get { return m_iOSVersion; } }

        /// <summary>
        /// Read-only property to return a user-friendly OS version name for the user.
        /// </summary>
        public static string OSVersionString
        { get { return m_zOSVersion; } }
    }
}
