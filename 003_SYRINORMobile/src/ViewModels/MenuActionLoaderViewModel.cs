/*
 * Slides a loader layout upward the first time a Pushed message arrives. The handler sets the size
 * from StaticValues and animates LoaderLayout over 500 ms with a bounce easing. It then
 * unsubscribes, so later messages have no effect. LoaderLayout must be assigned before the message
 * arrives.
 */
using System;
using SYRINOR.Mobile.Helpers;
using Xamarin.Forms;

namespace SYRINOR.Mobile.ViewModels
{
    public class MenuActionLoaderViewModel : BaseViewModel
    {

        public MenuActionLoaderViewModel()
        {
            MessagingCenter.Subscribe<object, bool>(this, StaticValues.Pushed, SetPageLayout);
            MessagingCenter.Subscribe<object, bool>(this, StaticValues.Pushed, SetPageLayout);

        }


        public double WidthRequest
        {
            get
            {
                return widthRequest;
            }
            set
            {
                widthRequest = value;
                Changed("WidthRequest");
            }
        }
        public double HeightRequest
        {
            get
            {
                return heightRequest;
            }
            set
            {
                heightRequest = value;
                Changed("HeightRequest");
            }
        }
        public StackLayout LoaderLayout { get; set; }

        private double widthRequest { get; set; }
        private double heightRequest { get; set; }

        

        
        void SetPageLayout(object arg1, bool arg2)
        {
            this.HeightRequest = StaticValues.ScreenHeight;
            this.widthRequest = StaticValues.ScreenWidth;
            // Moves to 60% of the screen height above its origin, so a screen height of 800 gives
            // a TranslationY of -480, and the current X is kept.
            LoaderLayout.TranslateTo(LoaderLayout.TranslationX, HeightRequest * (-0.6), 500, Easing.BounceIn);
            // Removes this subscriber from the Pushed message, so a second push does not repeat
            // the animation.
            MessagingCenter.Unsubscribe<object,bool>(this, StaticValues.Pushed);
        }
    }
}
