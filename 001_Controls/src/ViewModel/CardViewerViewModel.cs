/*
 * Shows a search-filtered view of a card list. The full list set through ItemSource is kept in
 * allItems and never changed. Setting ItemSource or SearchString reruns Filter, which passes both
 * to the IListLogic service and publishes the result as ItemSource.
 */
using System.Collections.Generic;
using Controls.Interfaces;
using Controls.ViewModel.Common;
using Xamarin.Forms;

namespace Controls.ViewModel
{
    /// <summary>
    /// View model for a list of cards under a header view; SearchString narrows the cards through
    /// the list search of IListLogic.
    /// </summary>
    public class CardViewerViewModel : ControlBaseViewModel
    {
        /// <summary>
        /// The getter returns the filtered list, so reading it back after a set can give fewer
        /// items than were set. The setter raises no change itself; Filter raises it.
        /// </summary>
        public List<object> ItemSource
        {
            get => itemSource;
            set
            {
                allItems = value;
                Filter();
            }
        }

        public string SearchString
        {
            get => searchString;
            set
            {
                searchString = value;
                Changed();
                // Each search runs over the full list, not the last result, so clearing the text
                // brings every item back.
                Filter();
            }
        }

        public object SelectedItem
        {
            get => selectedItem;
            set
            {
                selectedItem = value;
                Changed();
            }
        }

        public DataTemplate DataTemplate
        {
            get => dataTemplate;
            set
            {
                dataTemplate = value;
                Changed();
            }
        }

        public View HeaderTemplate
        {
            get => headerTemplate;
            set
            {
                headerTemplate = value;
                Changed();
            }
        }

        private List<object> allItems { get; set; }
        private List<object> itemSource { get; set; }
        private string searchString { get; set; }
        private object selectedItem { get; set; }
        private DataTemplate dataTemplate { get; set; }
        private View headerTemplate { get; set; }

        private void Filter()
        {
            // A null list skips the search service and leaves ItemSource null.
            itemSource = allItems == null ? null : DependencyService.Get<IListLogic>().SearchItemsInList(SearchString, allItems);
            Changed(nameof(ItemSource));
        }
    }
}
