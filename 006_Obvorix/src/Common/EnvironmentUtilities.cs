using System;
using Obvorix.Data;

namespace Common
{
    public static class EnvironmentUtilities
    {
        /// <summary>
        /// Checks to see if the user is on a Compass Cloud VM or local desktop
        /// </summary>
        /// <returns>true if user is on a Compass Cloud VM, false otherwise</returns>
        public static bool IsCompassCloud()
        {
            return CheckEnvironmentVariable("cloudvm.example");
        }

        /// <summary>
        /// Checks to see if the user is on an EFH VM or local desktop
        /// </summary>
        /// <returns>true if user is on an EFH VM, false otherwise</returns>
        public static bool IsEfh()
        {
            return CheckEnvironmentVariable("hostedexam.example");
        }

        /// <summary>
        /// Returns false when auto-login is turned off or USERDNSDOMAIN is unset, so a machine only
        /// counts as a hosted VM when auto-login is not disabled and the domain matches exactly,
        /// ignoring case.
        /// </summary>
        private static bool CheckEnvironmentVariable(string expectedDomain)
        {
            // The null-conditional makes an unset variable count as "not false", so only an
            // explicit "false" (any case) turns the check off.
            var isCompassAutoLoginSetToFalse = Environment.GetEnvironmentVariable("COMPASSAUTOLOGIN")?.ToLower() == "false" ? true : false;

            if (isCompassAutoLoginSetToFalse == true)
            {
                return false;
            }

            var userDnsDomain = Environment.GetEnvironmentVariable("USERDNSDOMAIN");
            if (userDnsDomain == null)
            {
                return false;
            }

            return userDnsDomain.EqualsIgnoreCase(expectedDomain);
        }
    }
}
