/*
 * Persists permission flags in Xamarin.Essentials Preferences instead of fields. Each getter and
 * setter passes no name, so CallerMemberName supplies the property name and the key becomes, for
 * example, "Permissions.Camera". Keys never set read as false. The values survive app restarts,
 * and every instance reads and writes the same keys.
 */
using System.Runtime.CompilerServices;

namespace Controls.Models
{
    public class Permission
    {
        public bool StorageRead
        {
            get => Get();
            set => Set(value);
        }

        public bool StorageWrite
        {
            get => Get();
            set => Set(value);
        }

        public bool Camera
        {
            get => Get();
            set => Set(value);
        }

        public bool Microphone
        {
            get => Get();
            set => Set(value);
        }

        public bool LocationInUse
        {
            get => Get();
            set => Set(value);
        }

        public bool LocationPreAlways
        {
            get => Get();
            set => Set(value);
        }

        public bool LocationAlways
        {
            get => Get();
            set => Set(value);
        }

        public bool BatteryOptimization
        {
            get => Get();
            set => Set(value);
        }

        /// <summary>
        /// Called directly from another member, Get and Set use that member's name as the key.
        /// </summary>
        public bool Get([CallerMemberName] string name = "")
        {
            return Xamarin.Essentials.Preferences.Get("Permissions." + name, false);
        }

        public void Set(bool value, [CallerMemberName] string name = "")
        {
            Xamarin.Essentials.Preferences.Set("Permissions." + name, value);
        }
    }
}
