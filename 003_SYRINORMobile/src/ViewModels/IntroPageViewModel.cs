/*
 * Works out layout sizes for an intro screen once the application's main page can be read, and
 * publishes them as bindable properties. Each setter stores its value and raises PropertyChanged
 * itself with the property's name, so the view updates as Init assigns them. The constructor
 * starts Init, which polls every 250 ms until MainPage can be cast to a ContentPage. It then
 * derives the width, height, a negative grid top padding, the settings padding and the button
 * margins from the stored screen size and the main page height.
 */
using SYRINOR.Mobile.Helpers;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYRINOR.Mobile.ViewModels
{
    class IntroPageViewModel : INotifyPropertyChanged
    {
        public IntroPageViewModel()
        {
            // Init is started but not awaited, so the constructor returns before any layout value
            // is set, and bindings first see zero sizes and default Thickness values.
            Init();
        }

        public double WidthRequest {
            get { return widthRequest; }
            set
            {
                widthRequest = value;
                PropertyChangedEventArgs e = new PropertyChangedEventArgs("WidthRequest");
                PropertyChanged?.Invoke(this, e);
            }
        }
        public double HeightRequest
        {
            get { return heightRequest; }
            set
            {
                heightRequest = value;
                PropertyChangedEventArgs e = new PropertyChangedEventArgs("HeightRequest");
                PropertyChanged?.Invoke(this, e);
            }
        }
        public Thickness ButtonPos
        {
            get { return buttonPos; }
            set
            {
                buttonPos = value;
                PropertyChangedEventArgs e = new PropertyChangedEventArgs("ButtonPos");
                PropertyChanged?.Invoke(this, e);
            }
        }
        public Thickness GridPading
        {
            get { return gridPading; }
            set
            {
                gridPading = value;
                PropertyChangedEventArgs e = new PropertyChangedEventArgs("GridPading");
                PropertyChanged?.Invoke(this, e);
            }
        }
        public Thickness SettingsPadding
        {
            get { return settingsPadding; }
            set
            {
                settingsPadding = value;
                PropertyChangedEventArgs e = new PropertyChangedEventArgs("SettingsPadding");
                PropertyChanged?.Invoke(this, e);
            }
        }

        private double widthRequest { get; set; }
        private double heightRequest { get; set; }

        private Thickness buttonPos { get; set; }
        private Thickness gridPading { get; set; }
        private Thickness settingsPadding { get; set; }


        private ContentPage ContentPage { get; set; }
        private async Task Init()
        {
            // A MainPage that is null or not a ContentPage makes the cast fail. That failure is
            // swallowed and the loop waits another 250 ms, with no limit on attempts.
            while (ContentPage == null)
            {
                try
                {
                    ContentPage = (ContentPage) Application.Current.MainPage;

                } catch (Exception) { }
                await MainPageHelper.Wait(250);

            }
            try
            {
                var width = StaticValues.ScreenWidth;
                double screenHeight = StaticValues.ScreenHeight;
                double headerBarHeight = Application.Current.MainPage.Height;                

               // The difference between screen and main page height, minus 2, is negated so the
               // grid is pulled upward. With a screen height of 800 and a page height of 700 this
               // gives -98.
               var offsert = (screenHeight - headerBarHeight - 2) * -1;
                this.WidthRequest = width;
                this.HeightRequest = screenHeight;
                this.GridPading = new Thickness(0, offsert, 0, 0);

                var setWidth = (this.WidthRequest * 0.05);              

                // The offset is negated back and 30 is added, so the example offset of -98 becomes
                // a top padding of 128.
                var setHeight = offsert * -1+30;               
                this.SettingsPadding = new Thickness(setWidth, setHeight, 0, 0);
                // The button's top margin is 55% of the main page height, so a page height of 700
                // gives 385.
                var setTranslate = (Application.Current.MainPage.Height * 0.55);
                
                this.ButtonPos = new Thickness(50, setTranslate, 50, 50);


            }
            catch (Exception e)
            {               
                // A failure here is only written to the console, and properties keep whatever
                // values were assigned before it.
                Console.WriteLine(e.Message);
            }           
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
