/*
 * Exposes the app's settings as static properties of one class. Some properties return fixed
 * strings or numbers and touch no storage. The rest read and write Xamarin.Essentials.Preferences,
 * so their values survive an app restart, and every read goes to the store rather than to a cached
 * field. Several setters do more than store a value: IsSyncing also stamps LastSyncDate,
 * ScreenWidth also derives ScreenHeight, and DateFormat stores whatever
 * CalculationHelper.SetDateFormat returns. The four offline id getters decrement a stored counter,
 * so each read hands out a fresh negative number and changes stored state.
 */
using System;

namespace SYRINOR.Mobile.Helpers
{
    public static class StaticValues
    {
        /// <summary>
        /// Apart from ProfilePictureSource and SignatureSource, the getters from here to DidSync,
        /// and those from Translations to QueryResultCount, return fixed literals, read no
        /// preference and have no setter.
        /// </summary>
        public static string ConsApiUri { get => "https://api-cons.example"; }
        public static string ConsIdentityUri { get => "https://identity-cons.example"; }
        public static string ApiUri { get => "https://api.example"; }
        public static string IdentityUri { get => "https://identity.example"; }
        public static string NotificationReceivedKey { get => "NotificationReceived"; }
        /// <summary>
        /// Reads and writes the preference named ProfilePictureSource, and returns the bundled
        /// default image name until something has been stored.
        /// </summary>
        public static string ProfilePictureSource { get => Xamarin.Essentials.Preferences.Get("ProfilePictureSource", "DefaultProfilePicture.png"); set => Xamarin.Essentials.Preferences.Set("ProfilePictureSource", value); }
        /// <summary>
        /// Reads and writes the SignatureSource preference, and falls back to its own literal
        /// default when nothing is stored.
        /// </summary>
        public static string SignatureSource { get => Xamarin.Essentials.Preferences.Get("SignatureSource", "DefaultSignature.png"); set => Xamarin.Essentials.Preferences.Set("SignatureSource", value); }
        public static string DefaultSignature { get => "DefaultProfilePicture.png"; }
        public static string SignatureCount { get => "SignatureCount"; }
        public static string AccessToken { get => "AccessToken"; }
        public static string RefreshToken { get => "RefreshToken"; }
        public static string NewTransactions { get => "NewTransactions"; }
        public static string InboxTransactions { get => "InboxTransactions"; }
        public static string NewRouting { get => "NewRouting"; }
        public static string InboxRouting { get => "InboxRouting"; }
        public static string NewTransactionModel { get => "NTM_"; }
        public static string InboxTransactionModel { get => "ITM_"; }
        public static string NewRoutingModel { get => "NRM_"; }
        public static string InboxRoutingModel { get => "IRM_"; }
        /// <summary>
        /// Returns whatever NewRoutingModel returns, so changing that literal changes both values.
        /// </summary>
        public static string AddNewWorkflow { get => NewRoutingModel; }
        public static string LogError { get => "LogError"; }
        public static string MediaFiles { get => "MediaFiles"; }
        public static string CurrentFormId { get => "CFID"; }
        public static string OfflineProcesses { get => "OfflineProcesses"; }
        public static string InstallationId { get => "InstallationId"; }
        /// <summary>
        /// Nine space characters, not an empty string; trimming it gives an empty string.
        /// </summary>
        public static string FileSpace { get => "         "; }
        public static string AskBeforeSyncing { get => "AskSync"; }
        public static string DidSync { get => "DidSync"; }

        /// <summary>
        /// Unlike the expression-bodied getters around them, these three are get-only
        /// auto-properties whose value is set once when the class is initialised; callers still see
        /// the same literal on every read.
        /// </summary>
        public static string Chart1 { get; } = "Chart1";
        public static string Chart2 { get; } = "Chart2";
        public static string Chart3 { get; } = "Chart3";

        public static string Translations { get => "Translations"; }
        public static string Tenants { get => "Tenants"; }
        public static string LicenseData { get => "LicenseData"; }
        public static string ValidLicense { get => "ValidLicense"; }
        public static string SignalRNotifications { get => "SignalRNotifications"; }
        /// <summary>
        /// Kept in lower case because IsHuawei compares it against a lower-cased manufacturer name;
        /// an upper-case letter here would make that match fail on every device.
        /// </summary>
        public static string Huawei { get => "huawei"; }
        public static string LocationTrackingTimeSpan { get => "LocationTrackingTimeSpan"; }
        public static string ReloadApp { get => "ReloadApp"; }
        public static string OnResume { get => "OnResume"; }
        public static string Pushed { get => "Pushed"; }

        public static string DefaultAppColor { get => "#071E55-#071E55-#31467E-#34403A-#143074"; }
        public static int DefaultTimespan { get => 50; }
        public static int StringLenght { get => 35; }
        public static int QueryResultCount { get => 1000; }

        /// <summary>
        /// True on any device whose lower-cased manufacturer name equals the Huawei value. On other
        /// devices it returns the stored IsHuawei flag, which is false by default. The setter only
        /// writes that flag, so setting false has no effect on a matching device.
        /// </summary>
        public static bool IsHuawei
        {
            get
            {
                if (Xamarin.Essentials.DeviceInfo.Manufacturer.ToString().ToLower() == Huawei)
                {
                    return true;
                }
                return Xamarin.Essentials.Preferences.Get("IsHuawei", false);
            }
            set => Xamarin.Essentials.Preferences.Set("IsHuawei", value);
        }

        /// <summary>
        /// The getter falls back to year-month-day order. The setter stores the result of
        /// CalculationHelper.SetDateFormat(value) rather than its argument, so a read after a write
        /// can differ from the value assigned.
        /// </summary>
        public static string DateFormat
        {
            get => Xamarin.Essentials.Preferences.Get("DateFormat", "yyyy-MM-dd");
            set => Xamarin.Essentials.Preferences.Set("DateFormat", Helpers.CalculationHelper.SetDateFormat(value));
        }

        /// <summary>
        /// Empty until it is set; the value is stored as given, with no checking.
        /// </summary>
        public static string CultureCode
        {
            get => Xamarin.Essentials.Preferences.Get("CultureCode", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("CultureCode", value);
        }

        /// <summary>
        /// Until other values are stored, the two separators and DecimalCount give comma grouping,
        /// a dot as the decimal point and two decimals, e.g. 1,234.56. Nothing checks that the two
        /// separators differ.
        /// </summary>
        public static string ThousandSeperator
        {
            get => Xamarin.Essentials.Preferences.Get("ThousandSeperator", ",");
            set => Xamarin.Essentials.Preferences.Set("ThousandSeperator", value);
        }

        public static string DecimalSeperator
        {
            get => Xamarin.Essentials.Preferences.Get("DecimalSeperator", ".");
            set => Xamarin.Essentials.Preferences.Set("DecimalSeperator", value);
        }

        public static int DecimalCount
        {
            get => Xamarin.Essentials.Preferences.Get("DecimalCount", 2);
            set => Xamarin.Essentials.Preferences.Set("DecimalCount", value);
        }

        /// <summary>
        /// Each read hands out the next offline transaction id by decrementing the stored counter
        /// and saving it. With nothing stored, the first read returns -1, the next -2, and so on,
        /// so even a read in a debugger or a log line uses up an id. If the stored text does not
        /// parse as a long, TryParse leaves 0, nothing is saved and 0 is returned. Any exception
        /// also yields 0.
        /// </summary>
        public static long OffLineTransactionId
        {
            get
            {
                try
                {
                    long transactionId = 0;
                    var value = Xamarin.Essentials.Preferences.Get("OffLineTransactionId", "0");
                    if (long.TryParse(value, out transactionId))
                    {
                        // The counter only moves downward, so every id handed out is negative and
                        // lower than all earlier ones. ParseAndCheck in TransactionHelper also
                        // treats negative ids specially.
                        transactionId--;
                        Xamarin.Essentials.Preferences.Set("OffLineTransactionId", $"{transactionId}");
                    }
                    return transactionId;
                }
                catch (Exception ex)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Same counter scheme as OffLineTransactionId under its own key, so workflow ids and
        /// transaction ids count down independently and can take the same values.
        /// </summary>
        public static long OffLineWorkflowId
        {
            get
            {
                try
                {
                    long transactionId = 0;
                    var value = Xamarin.Essentials.Preferences.Get("OffLineWorkflowId", "0");
                    if (long.TryParse(value, out transactionId))
                    {
                        transactionId--;
                        Xamarin.Essentials.Preferences.Set("OffLineWorkflowId", $"{transactionId}");
                    }
                    return transactionId;
                }
                catch (Exception ex)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Same counter scheme using an int: the first read gives -1, the next -2. A stored value
        /// outside the int range fails to parse, so the getter returns 0 and leaves the stored text
        /// unchanged.
        /// </summary>
        public static int OfflineMediaId
        {
            get
            {
                try
                {
                    int mediaId = 0;
                    var value = Xamarin.Essentials.Preferences.Get("OfflineMediaId", "0");
                    if (int.TryParse(value, out mediaId))
                    {
                        mediaId--;
                        Xamarin.Essentials.Preferences.Set("OfflineMediaId", $"{mediaId}");
                    }
                    return mediaId;
                }
                catch (Exception ex)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Same decrementing scheme under its own key; each read returns a new negative id.
        /// </summary>
        public static long UserLocationId
        {
            get
            {
                try
                {
                    long userLocation = 0;
                    var value = Xamarin.Essentials.Preferences.Get("UserLocationId", "0");
                    if (long.TryParse(value, out userLocation))
                    {
                        userLocation--;
                        Xamarin.Essentials.Preferences.Set("UserLocationId", $"{userLocation}");
                    }
                    return userLocation;
                }
                catch (Exception ex)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Reads fall back to -1.11 until a width has been stored. The setter ignores any value of
        /// 60 or less. When it does store a width, it also stores a height of width × 2.12, e.g.
        /// 400 gives 848, so the real screen height is never read.
        /// </summary>
        public static double ScreenWidth
        {
            get => Xamarin.Essentials.Preferences.Get("ScreenWidth", -1.11);
            set
            {
                if (value > 60)
                {
                    Xamarin.Essentials.Preferences.Set("ScreenWidth", value);
                    Xamarin.Essentials.Preferences.Set("ScreenHeight", (value * 2.12));
                }
            }
        }
        /// <summary>
        /// Has no setter and changes only through ScreenWidth, so it stays -1.11 until a width
        /// above 60 has been set.
        /// </summary>
        public static double ScreenHeight
        {
            get => Xamarin.Essentials.Preferences.Get("ScreenHeight", -1.11);
        }

        public static bool Logout
        {
            get => Xamarin.Essentials.Preferences.Get("Logout", false);
            set => Xamarin.Essentials.Preferences.Set("Logout", value);
        }

        public static bool RequestingLanguage
        {
            get => Xamarin.Essentials.Preferences.Get("RequestingLanguage", false);
            set => Xamarin.Essentials.Preferences.Set("RequestingLanguage", value);
        }

        public static bool SyncAutomatically
        {
            get => Xamarin.Essentials.Preferences.Get("SyncAutomatically", false);
            set => Xamarin.Essentials.Preferences.Set("SyncAutomatically", value);
        }

        /// <summary>
        /// These three integers fall back to fixed non-zero defaults rather than 0 when nothing is
        /// stored.
        /// </summary>
        public static int TransactionsActioned
        {
            get => Xamarin.Essentials.Preferences.Get("TransactionsActioned", 42);
            set => Xamarin.Essentials.Preferences.Set("TransactionsActioned", value);
        }

        public static int UserActionPerformance
        {
            get => Xamarin.Essentials.Preferences.Get("UserActionPerformance", 43);
            set => Xamarin.Essentials.Preferences.Set("UserActionPerformance", value);
        }
        
        public static int MyActions
        {
            get => Xamarin.Essentials.Preferences.Get("MyActions", 44);
            set => Xamarin.Essentials.Preferences.Set("MyActions", value);
        }

        public static bool PrivacyPolicy
        {
            get => Xamarin.Essentials.Preferences.Get("PrivacyPolicy", false);
            set => Xamarin.Essentials.Preferences.Set("PrivacyPolicy", value);
        }

        public static int DeviceId
        {
            get => Xamarin.Essentials.Preferences.Get("DeviceId", 0);
            set => Xamarin.Essentials.Preferences.Set("DeviceId", value);
        }

        public static string TestData
        {
            get => Xamarin.Essentials.Preferences.Get("TestData", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("TestData", value);
        }

        /// <summary>
        /// Unlike the other flags here, ReloadPage reads as true until false is stored.
        /// </summary>
        public static bool ReloadPage
        {
            get => Xamarin.Essentials.Preferences.Get("ReloadPage", true);
            set => Xamarin.Essentials.Preferences.Set("ReloadPage", value);
        }

        /// <summary>
        /// Each colour getter returns the stored string or a default hex colour; the setters store
        /// any string without checking its format.
        /// </summary>
        public static string BaseColor
        {
            get => Xamarin.Essentials.Preferences.Get("BaseColor", "#225577");
            set => Xamarin.Essentials.Preferences.Set("BaseColor", value);
        }

        public static string PrimaryColor
        {
            get => Xamarin.Essentials.Preferences.Get("PrimaryColor", "#36AAD8");
            set => Xamarin.Essentials.Preferences.Set("PrimaryColor", value);
        }

        public static string SecondaryColor
        {
            get => Xamarin.Essentials.Preferences.Get("SecondaryColor", "#1D7497");
            set => Xamarin.Essentials.Preferences.Set("SecondaryColor", value);
        }

        public static string DisabledColor
        {
            get => Xamarin.Essentials.Preferences.Get("DisabledColor", "#34403A");
            set => Xamarin.Essentials.Preferences.Set("DisabledColor", value);
        }

        public static string SideBarColor
        {
            get => Xamarin.Essentials.Preferences.Get("SideBarColor", "#04658C");
            set => Xamarin.Essentials.Preferences.Set("SideBarColor", value);
        }

        public static string DevicePushToken
        {
            get => Xamarin.Essentials.Preferences.Get("DevicePushToken", string.Empty);
            set => Xamarin.Essentials.Preferences.Set("DevicePushToken", value);
        }

        public static bool VerifiedUrl
        {
            get => Xamarin.Essentials.Preferences.Get("VerifiedUrl", false);
            set => Xamarin.Essentials.Preferences.Set("VerifiedUrl", value);
        }

        /// <summary>
        /// Setting true stores the flag and then stamps LastSyncDate with the current local time.
        /// Setting false stores only the flag, so LastSyncDate keeps the time the last sync
        /// started, not when it ended.
        /// </summary>
        public static bool IsSyncing
        {
            get => Xamarin.Essentials.Preferences.Get("IsSyncing", false);
            set 
            { 
                Xamarin.Essentials.Preferences.Set("IsSyncing", value);
                if (value)
                {
                    Xamarin.Essentials.Preferences.Set("LastSyncDate", DateTime.Now);
                }
            }
        }

        /// <summary>
        /// Read-only here and written only by the IsSyncing setter. Before any sync has started,
        /// the fallback is DateTime.Now, so the getter reports the current time rather than a
        /// missing value.
        /// </summary>
        public static DateTime LastSyncDate
        {
            get => Xamarin.Essentials.Preferences.Get("LastSyncDate", DateTime.Now);
        }

        public static bool DeveloperMode
        {
            get => Xamarin.Essentials.Preferences.Get("DeveloperMode", false);
            set => Xamarin.Essentials.Preferences.Set("DeveloperMode", value);
        }

        public static bool InReview
        {
            get => Xamarin.Essentials.Preferences.Get("InReview", false);
            set => Xamarin.Essentials.Preferences.Set("InReview", value);
        }
    }
}
