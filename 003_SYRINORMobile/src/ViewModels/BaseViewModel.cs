/*
 * Base for view models: raises PropertyChanged for the name given to Changed and gives each
 * subclass a back command.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace SYRINOR.Mobile.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public BaseViewModel()
        {
            
            this.BackButtonCommand = new Command(Back);
        }

        #region Commands
        public Command BackButtonCommand { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Requires Application.Current.MainPage to be a Views.MainPage; otherwise the as cast
        /// yields null.
        /// </summary>
        public void Back()
        {
            (Application.Current.MainPage as Views.MainPage).Back();
        }
        #endregion



        #region PropertyChanged Stuff
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the caller's name when none is passed; an empty name sends no
        /// event.
        /// </summary>
        public void Changed([CallerMemberName] string nameOf = "")
        {
            if(!string.IsNullOrEmpty(nameOf)) 
            { 
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameOf));
            }

        }
        #endregion
    }
}
