/*
 * Base for the view models: setters call Changed, which raises PropertyChanged named after the
 * calling member via CallerMemberName; an empty name raises nothing.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Controls.ViewModel.Common
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void Changed([CallerMemberName] string nameOf = "")
        {
            try
            {
                if (!string.IsNullOrEmpty(nameOf))
                {
                    var e = new PropertyChangedEventArgs(nameOf);
                    PropertyChanged?.Invoke(this, e);
                }
            }
            catch (Exception ex)
            {
                // Subscriber exceptions are only logged, so the setter that called Changed still
                // completes.
                Console.WriteLine(ex.Message ?? "");
            }
        }
    }
}
