/*
 * Code-behind for a popup option view: after loading its XAML it takes its view model from
 * BindingContext, fills in the description, image and colour, and exposes the view model's tap
 * command as Command.
 */
using Controls.ViewModel.Popups;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views.Popups.PopupContents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PromptOption : ContentView
    {
        #region Constructor

        public PromptOption(string description, string imageSource, Color color)
        {
            InitializeComponent();

            // Must follow InitializeComponent, which supplies the context; a context of another
            // type makes the cast throw.
            this.PromptOptionViewModel = (PromptOptionViewModel)this.BindingContext;
            PromptOptionViewModel.Description = description;
            PromptOptionViewModel.ImageSource = imageSource;
            PromptOptionViewModel.Color = color;

        }
        #endregion Constructor

        #region Properties

        public Command Command
        {
            get { return this.PromptOptionViewModel.TapCommand; }
            set
            {
                this.PromptOptionViewModel.TapCommand = value;
            }
        }

        /// <summary>
        /// Holds the context captured in the constructor, so a later BindingContext change is not
        /// seen here.
        /// </summary>
        PromptOptionViewModel PromptOptionViewModel { get; set; }

        #endregion Properties

    }
}
