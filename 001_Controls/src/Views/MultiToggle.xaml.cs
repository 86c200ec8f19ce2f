/*
 * Exposes a toggle view whose public settings are plain pass-throughs to a view model read from
 * its binding context, so the view holds no state of its own; size changes make the view model
 * rebuild its list items.
 */
using System.Collections.Generic;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Controls.Common;
using Controls.ViewModel;

namespace Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiToggle : ControlView
    {
        public MultiToggle()
        {
            InitializeComponent();
            Init();
            
            // The cast throws if the binding context is not a MultiToggleViewModel, and until this
            // line runs the forwarding properties below would hit a null view model.
            MultiToggleViewModel = (MultiToggleViewModel)this.BindingContext;
        }

        public List<Models.MultiToggleOption> ItemSource
        {
            get { return MultiToggleViewModel.OriginalItems; }
            set { MultiToggleViewModel.OriginalItems = value; }
        }

        public bool ShowHeading
        {
            get { return MultiToggleViewModel.ShowHeading; }
            set { MultiToggleViewModel.ShowHeading = value; }
        }

        public bool ShowValue
        {
            get { return MultiToggleViewModel.ShowValue; }
            set { MultiToggleViewModel.ShowValue = value; }
        }

        public double ItemHeight
        {
            get { return MultiToggleViewModel.ItemHeight; }
            set { MultiToggleViewModel.ItemHeight = value; }
        }

        MultiToggleViewModel MultiToggleViewModel { get; }
      
        /// <summary>
        /// Both sizes are ignored; any resize simply regenerates the items.
        /// </summary>
        void ViewSizeChanged(double x, double y)
        {
            MultiToggleViewModel.GenerateListViewItems();
        }
    }
}
