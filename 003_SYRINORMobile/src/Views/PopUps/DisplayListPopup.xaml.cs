/*
 * Lets the user pick one ad hoc user from a searchable list and hands that choice to the
 * WorkflowLogic passed in. The constructor turns each user into a row whose Name holds the id,
 * username, first name and last name, and keeps a lookup by user id. Typing in the search box
 * rebuilds the shown rows from the full list. Choosing a row sets WorkflowLogic.AdhocUser and
 * closes the popup.
 */
using SYRINOR.Core.DTO;
using SYRINOR.Mobile.Models;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SYRINOR.Mobile.Logic;

namespace SYRINOR.Mobile.Views.PopUps
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisplayListPopup : PopupPage
    {
        public DisplayListPopup(List<AdhocUser> adhocUsers, WorkflowLogic workflowLogic)
        {
            InitializeComponent();
            JsonDataObjects = new List<JsonDataObject>();
            AdhocUsers = new Dictionary<int, AdhocUser>();
            Heading.Text = "Select a user";

            foreach (var au in adhocUsers)
            {
                JsonDataObjects.Add(new JsonDataObject() { ParentId = au.UserId, Name = new List<string>() { au.UserId.ToString(), au.Username, au.FirstName, au.LastName } });
                // Dictionary.Add throws on a repeated UserId, so the input list must not contain
                // the same id twice.
                AdhocUsers.Add(au.UserId, au);
            }
            DisplayObjects = JsonDataObjects;
            

            try
            {
                ListView.ItemsSource = DisplayObjects;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            ListView.ItemSelected += ItemSelected;

            SearchEntry.TextChanged += SearchEntryChanged;

            WorkflowLogic = workflowLogic;

        }

        private List<JsonDataObject> JsonDataObjects { get; set; }
        private List<JsonDataObject> DisplayObjects { get; set; }
        private string Value { get; set; }

        private FormLogic FormLogic { get; set; }
        private WorkflowLogic WorkflowLogic { get; set; }
        private Dictionary<int, AdhocUser> AdhocUsers { get; set; }



        private void ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var jDO = ((JsonDataObject)ListView.SelectedItem);
            // If nothing is selected or no WorkflowLogic was given, the popup still closes but no
            // user is set.
            if (jDO != null && WorkflowLogic != null)
            {
                // ParentId was set to UserId in the constructor, so this lookup finds the matching
                // AdhocUser.
                WorkflowLogic.AdhocUser = AdhocUsers[jDO.ParentId];
            }
            App.PopPopup(typeof(DisplayListPopup));
        }

        private async void ClosePopup(object sender, EventArgs e)
        {
            App.PopPopup(typeof(DisplayListPopup));
        }

        private void SearchEntryChanged(object sender, TextChangedEventArgs e)
        {
            DisplayObjects = new List<JsonDataObject>();
            foreach (var jsonDataObject in JsonDataObjects)
            {
                for (int i = 0; i < jsonDataObject.Name.Count; i++)
                {
                    // This is a case-insensitive substring match on any field, so "an" matches the
                    // username "Dan". The break adds each row only once. Empty search text matches
                    // any non-null field.
                    if (jsonDataObject.Name[i] != null && jsonDataObject.Name[i].ToLower().Contains(SearchEntry.Text.ToLower()))
                    {
                        DisplayObjects.Add(jsonDataObject);
                        break;
                    }
                }
            }
            // A new list replaces the source, and rows are always filtered from the full
            // JsonDataObjects list.
            ListView.ItemsSource = DisplayObjects;
        }

    }
}
