/*
 * Drives a dropdown popup over the options in the visual model's DropDownPopupSettings. The
 * constructor points each option's command at ObjectSelected, preselects the options whose Id
 * appears in the comma-separated settings Value, and fills OptionList; each change to the search
 * box text runs DisplayList again through the list logic service. In single-select mode
 * ItemsSelected is raised at once with the tapped option. In multi-select mode taps toggle options
 * in SelectedOptionsList, and the event is raised only when SelectSelectedObjectsCommand runs.
 * Closing raises ItemsSelected with null.
 */
using System;
using Controls.VisualModels;
using Xamarin.Forms;
using Controls.Models;
using System.Linq;

using System.Collections.Generic;
using Controls.Interfaces;
using Controls.Models.Interfaces;
using Controls.ViewModel.Common;

namespace Controls.ViewModel.Popups
{
    public class DropDownOptionsViewModel<T> : BaseViewModel
    {
		public delegate void ItemSelectedEventHandler(List<IDropdownOption> selectedItems);
		public event ItemSelectedEventHandler ItemsSelected;

		public DropDownOptionsViewModel(DropDownOptionsVisualModel<T> dropDownOptionsVisualModel)
        {
			// Resolved through DependencyService, so an IListLogic implementation has to be
			// registered before this view model is built.
			this.ListLogic = DependencyService.Get<IListLogic>();
            this.VisualModel = dropDownOptionsVisualModel;
            VisualModel.TextBox.NormalColor = VisualModel.DropDownPopupSettings.SearchBarColor;
			VisualModel.TextBox.ValueChanged += this.Search;
			VisualModel.ListView.ItemTemplate = VisualModel.DropDownPopupSettings.DataTemplate;
			this.ObjectSelectedCommand = new Command<Models.Interfaces.IDropdownOption>(ObjectSelected);
			this.ClosePopupCommand = new Command(ClosePopup);
			this.SelectSelectedObjectsCommand = new Command(SelectSelectedObjects);
            this.SelectedOptionsList = new List<IDropdownOption>();
            // A failure while wiring the commands is written to the console, and construction
            // continues.
            try
            {
                foreach (Models.Interfaces.IDropdownOption item in VisualModel.DropDownPopupSettings.OptionList)
                {
					item.Command = this.ObjectSelectedCommand;
					item.CommandParameter = item;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.ToString());
            }

            if(!string.IsNullOrEmpty(this.VisualModel.DropDownPopupSettings.Value))
            {
				// Values are split on commas without trimming, and ids with no matching option are
				// skipped.
				var splitValues = this.VisualModel.DropDownPopupSettings.Value.Split(',');
				for (int i = 0; i < splitValues.Length; i++)
				{
                    string value = splitValues[i];
					Models.Interfaces.IDropdownOption option = VisualModel.DropDownPopupSettings.OptionList.Find(x => x.Id == value);
					if (option != null)
                    {
                        this.SelectedOptionsList.Add(option);
						option.Select();
					}
				}
            }
			// Fills OptionList with SearchString still unset.
			DisplayList();
        }                                                          
        public DropDownOptionsVisualModel<T> VisualModel { get; set; }

        public List<T> OptionList
        {
            get
            {
                return this.optionList;
            }
            set
            {
                this.optionList = value;
                Changed("OptionList");
            }
        }

		/// <summary>
		/// A non-null item goes through the same path as a tap; null only clears the field.
		/// </summary>
		public IDropdownOption SelectedItem
		{
			get
			{
				return this.selectedItem;
			}
			set
			{
				this.selectedItem = value;
				if (value != null)
				{
					ObjectSelected(value);
				}
			}
		}

        private List<T> optionList { get; set; }
        private IDropdownOption selectedItem { get; set; }

		private string SearchString { get; set; }

		private IListLogic ListLogic { get; }

		private List<IDropdownOption> SelectedOptionsList { get; set; }
		public Command ClosePopupCommand { get; }
		public Command SelectSelectedObjectsCommand { get; }
		private Command<IDropdownOption> ObjectSelectedCommand { get; }


        public void DisplayList()
        {
            List<T> oList = new List<T>();
            foreach (Models.Interfaces.IDropdownOption item in VisualModel.DropDownPopupSettings.OptionList)
            {
                // Each option is cast to T, so an option of any other type throws
                // InvalidCastException here.
                oList.Add((T)item);
            }
            this.OptionList = ListLogic.SearchItemsInList(SearchString, oList);
        }

        private void Search(string value)
        {
            this.SearchString = value;
            DisplayList();
        }

		private void ClosePopup()
		{
			ItemsSelected?.Invoke(null);
		}

		private void ObjectSelected(Models.Interfaces.IDropdownOption obj)
		{
			if (this.VisualModel.DropDownPopupSettings.IsMultiSelect)
			{
                // Options are matched by Id. A selected option is removed by building a new list
                // without it and is deselected; otherwise it is added and selected.
                if (this.SelectedOptionsList.Find(x => x.Id == obj.Id) != null)
                {
                    List<IDropdownOption> values = new List<IDropdownOption>();
                    foreach (IDropdownOption item in this.SelectedOptionsList)
                    {
						if(item.Id != obj.Id)
                        {
                            values.Add(item);
                        }   
                    }
                    obj.Deselect();
                    this.SelectedOptionsList = values;
                }
                else
                {
                    this.SelectedOptionsList.Add(obj);
					obj.Select();
                }
			}
			else
			{
				// Single-select hands back a one-item list straight away.
				ItemsSelected?.Invoke(new List<IDropdownOption>() { obj });
			}

		}

		private void SelectSelectedObjects(object obj)
		{
			// Passes the live list, which may be empty.
			ItemsSelected?.Invoke(this.SelectedOptionsList);
		}
	}
}
