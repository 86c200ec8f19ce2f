/*
 * Displays a message and an icon, and fades its content frame in to full opacity as soon as it is
 * created.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace SYRINOR.Mobile.Views.Custom
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToastMessage : ContentView
    {

        public ToastMessage(string message, string icon)
        {
            InitializeComponent();
            Label.Text = message;
            Image.Source = icon;

            ContentFrame.FadeTo(1);

        }






    }
}
