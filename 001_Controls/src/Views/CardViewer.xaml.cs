/*
 * Exposes a card viewer's items, item template and header view as properties that read and write
 * straight through to the view model taken from its binding context, so nothing is stored on the
 * control itself.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using Controls.Views.Common;
using Controls.ViewModel;

namespace Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardViewer : Controls.Common.ControlView
    {
        public CardViewer()
        {
            InitializeComponent();
            Init();
            // Runs after InitializeComponent and Init so that the binding context is already in
            // place; a context of another type throws InvalidCastException, and a null one makes
            // every property below throw.
            CardViewerViewModel = (CardViewerViewModel)BindingContext;
        }


        public List<object> ItemSource
        {
            get
            {
                return CardViewerViewModel.ItemSource;
            }
            set
            {
                CardViewerViewModel.ItemSource = value;
            }
        }

        public DataTemplate DataTemplate
        {
            get
            {
                return CardViewerViewModel.DataTemplate;
            }
            set
            {
                CardViewerViewModel.DataTemplate = value;
            }
        }
        public View HeaderTemplate
        {
            get
            {
                return CardViewerViewModel.HeaderTemplate;
            }
            set
            {
                CardViewerViewModel.HeaderTemplate = value;
            }
        }

        CardViewerViewModel CardViewerViewModel { get; }
        double Height { get; set; }
    }
}
