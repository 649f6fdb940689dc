/*
 * Keeps application settings as strings in isolated storage. The location permission is one such
 * entry, stored as "true" or "false"; a missing key reads as an empty string.
 */
using System.IO.IsolatedStorage;

namespace WP7Weather
{
     public static class Settings
    {
        public const string LocationKey = "location";

        public static bool IsLocationEnabled()
        {
            // Only the stored text "false" disables location: unset gives "" != "false", so true.
            return GetSetting(LocationKey) != "false"; //default true
        }

        public static void SetLocationEnabled(bool isEnabled)
        {
            SetSetting(LocationKey, isEnabled ? "true" : "false");
        }

        public static void SetSetting(string key, string value)
        {
            var iss = IsolatedStorageSettings.ApplicationSettings;
            // Updates an existing key or adds a new one, so one call works for both first and
            // later writes.
            if (iss.Contains(key))
            {
                iss[key] = value;
            }
            else
            {
                iss.Add(key, value);
            }
        }

        public static string GetSetting(string key)
        {
            var vals = "";
            var iss = IsolatedStorageSettings.ApplicationSettings;
            // The stored object is returned via ToString; a missing key leaves the empty default.
            if (iss.Contains(key)) vals = iss[key].ToString();
            return vals;
        }
    }
}
