using Xamarin.Forms;

namespace VallaRel.Utilities
{
    /// <summary>
    /// The saved account and push setting, kept in the application's properties so they survive a
    /// restart. A value never saved reads as null.
    /// </summary>
    public static class AccountUtilities
    {
        private const string KEY_USERNAME = "account_username";
        private const string KEY_PASSWORD = "account_password";
        private const string KEY_PUSH_ENABLED = "push_enabled";

        public static string GetAccountUsername()
        {
            return GetProperty(KEY_USERNAME) as string;
        }

        public static string GetAccountPassword()
        {
            return GetProperty(KEY_PASSWORD) as string;
        }

        public static void SetAccountUsername(string username)
        {
            SetProperty(KEY_USERNAME, username);
        }

        public static void SetAccountPassword(string password)
        {
            SetProperty(KEY_PASSWORD, password);
        }

        public static void SetPushEnabled(bool pushEnabled)
        {
            SetProperty(KEY_PUSH_ENABLED, pushEnabled);
        }

        private static object GetProperty(string key)
        {
            Application.Current.Properties.TryGetValue(key, out object value);
            return value;
        }

        /// <summary>
        /// Saving is not awaited; the platform writes the properties in the background.
        /// </summary>
        private static void SetProperty(string key, object value)
        {
            Application.Current.Properties[key] = value;
            Application.Current.SavePropertiesAsync();
        }
    }
}
