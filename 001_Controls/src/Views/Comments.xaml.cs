/*
 * Exposes an item list and a row height that live on the CommentsViewModel binding context, and
 * has that view model rebuild its list items when the view's size changes.
 */
using Controls.Common;
using Controls.Models;
using Controls.ViewModel;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Comments : ControlView
    {
        public Comments()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// The cast runs on every access, so a BindingContext of another type makes these
        /// properties throw.
        /// </summary>
        private CommentsViewModel CommentsViewModel => (CommentsViewModel)BindingContext;

        public List<MultiToggleOption> ItemSource
        {
            get => CommentsViewModel.OriginalItems;
            set => CommentsViewModel.OriginalItems = value;
        }

        public double ItemHeight
        {
            get => CommentsViewModel.ItemHeight;
            set => CommentsViewModel.ItemHeight = value;
        }

        private void ViewSizeChanged(double width, double height)
        {
            // The width and height are not passed on.
            CommentsViewModel.GenerateListViewItems();
        }
    }
}
