/*
 * Holds the state of a row of toggle buttons built from a list of MultiToggleOption models.
 * GenerateListViewItems turns OriginalItems into MultiToggleViewOption view items, sizes the grid
 * from their count and picks the option that Value names. A tap runs SelectedOptionCommand, which
 * sets SelectedItem; that setter recolours the items, paints the chosen one with its model's
 * SelectColor, writes its Description to Value and then clears SelectedItem again. DisplayValue
 * goes the other way, mapping Value (a Description or a 1-based position) onto an item.
 * OriginalItems must be set before GenerateListViewItems, and ItemSource is built once, because
 * generation only runs while it is null.
 */
using System.Collections.Generic;
using Controls.Models;
using Controls.ViewModel.Common;
using Xamarin.Forms;

namespace Controls.ViewModel
{
    public class MultiToggleViewModel : ControlBaseViewModel
    {
        public MultiToggleViewModel()
        {
            // GenerateListViewItems reads ItemHeight, so changing it after the items are generated
            // does not resize the buttons.
            ItemHeight = 60;
            // Starting size only; GenerateListViewItems replaces it with a height computed from
            // the option count.
            GridLength = new GridLength(110);
            ShowHeading = true;
            ShowValue = true;
            // Default span; setting OriginalItems overwrites it from the number of options.
            ColumnSpan = 3;
            this.SelectedOptionCommand = new Command<MultiToggleViewOption>(this.SelectedOption);
        }
        /// <summary>
        /// Declared with new, so it hides a base member of the same name; code that holds this
        /// object as ControlBaseViewModel reaches the base member, not this list.
        /// </summary>
        public new List<MultiToggleViewOption> ItemSource
        {
            get
            {
                return this.itemSource;
            }
            set
            {
                this.itemSource = value;
                Changed("ItemSource");
            }
        }

        public List<MultiToggleOption> OriginalItems
        {
            get
            {
                return this.oringialItems;
            }
            set
            {
                // The span follows the option count: 0 or 1 options span 1 column, 2 options span
                // 2, and 3 or more span 3 (for example, 5 options give 3).
                int columnSpan = 1;
                if (value.Count == 2)
                {
                    columnSpan = 2;
                }
                else if (value.Count >= 3)
                {
                    columnSpan = 3;
                }
                this.ColumnSpan = columnSpan;
                this.oringialItems = value;
            }
        }
        public MultiToggleViewOption SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                // A non-null item only takes effect when the control is editable and differs from
                // the current item; null always goes to the field and raises the change.
                if (value != null)
                {
                    if (!this.IsReadOnly && this.selectedItem != value)
                    {
                        selectedItem = value;
                        Changed("SelectedItem");

                        // Every item is reset to a white background and NormalColor text first, so
                        // afterwards only the chosen item looks selected.
                        foreach (MultiToggleViewOption item in ItemSource)
                        {
                            item.DisplayColor = Color.White;
                            item.TextColor = this.NormalColor;
                        }


                        // The highlight colour comes from the source model with the same
                        // Description. With duplicate descriptions the first match wins, and with
                        // no match the item keeps the reset colours.
                        MultiToggleOption originalModel = OriginalItems.Find(x => x.Description == value.Description);
                        if (originalModel != null)
                        {
                            value.DisplayColor = originalModel.SelectColor;
                            value.TextColor = Color.White;
                        }
                        // Value receives the Description. base.DisplayValue is called instead of
                        // this class's override, so the lookup from Value to an item is not run
                        // again.
                        this.Value = value.Description;
                        base.DisplayValue();
                        // Clearing re-enters this setter on the null branch. The same option can
                        // therefore be tapped again and still be handled, and the chosen look
                        // remains only in the item colours.
                        this.SelectedItem = null;
                    }
                }
                else
                {
                    selectedItem = value;
                    Changed("SelectedItem");
                }
            }
        }
        public GridLength GridLength
        {
            get
            {
                return this.gridLength;
            }
            set
            {
                this.gridLength = value;
                Changed("GridLength");
            }
        }
        public GridLength CollectionHeight
        {
            get
            {
                return this.collectionHeight;
            }
            set
            {
                this.collectionHeight = value;
                Changed("CollectionHeight");
            }
        }

        public bool ShowHeading
        {
            get
            {
                return this.showHeading;
            }
            set
            {
                this.showHeading = value;
                Changed("ShowHeading");
            }
        }
        /// <summary>
        /// Plain property with no change notification.
        /// </summary>
        public double ItemHeight { get; set; }
        public int ColumnSpan
        {
            get
            {
                return this.columnSpan;
            }
            set
            {
                this.columnSpan = value;
                Changed("ColumnSpan");
            }
        }
        public bool ShowValue
        {
            get
            {
                return this.showValue;
            }
            set
            {
                this.showValue = value;
                Changed("ShowValue");
                // Showing the value copies the Description of the item held in SelectedItem, if
                // any, into StringValue; hiding it empties StringValue.
                if (value)
                {
                    if (this.SelectedItem != null)
                    {
                        this.StringValue = this.SelectedItem.Description;
                    }
                }
                else
                {
                    this.StringValue = string.Empty;
                }
            }
        }
        public string StringValue
        {
            get
            {
                return this.stringValue;
            }
            set
            {
                this.stringValue = value;
                Changed("StringValue");
            }
        }

        private List<MultiToggleOption> oringialItems { get; set; }
        private List<MultiToggleViewOption> itemSource { get; set; }
        private MultiToggleViewOption selectedItem { get; set; }
        private GridLength gridLength { get; set; }
        private GridLength collectionHeight { get; set; }
        private bool showHeading { get; set; }
        private int columnSpan { get; set; }
        private bool showValue { get; set; }
        private string stringValue { get; set; }

        /// <summary>
        /// Handed to every generated item as its SelectedCommand.
        /// </summary>
        private Command<MultiToggleViewOption> SelectedOptionCommand { get; }


        /// <summary>
        /// Value may hold an option Description or a 1-based index. For example, "2" selects
        /// ItemSource[1], and "0" selects ItemSource[0] too. Any other value selects none.
        /// </summary>
        public override void DisplayValue()
        {
            if (this.ItemSource != null)
            {
                int intValue = 0;
                if (!string.IsNullOrEmpty(this.Value))
                {
                    // A match on Description is tried first, so an option whose Description is a
                    // number wins over the reading as a position.
                    MultiToggleViewOption model = this.ItemSource.Find(x => x.Description == this.Value);
                    if (model != null)
                    {
                        // An item is assigned only when its Description differs from the current
                        // selection's.
                        if (this.SelectedItem != null)
                        {
                            if (this.SelectedItem.Description != model.Description)
                            {
                                this.SelectedItem = model;
                            }
                        }
                        else
                        {
                            this.SelectedItem = model;
                        }
                    }
                    else
                    {
                        bool success = int.TryParse(this.Value, out intValue);
                        if (success)
                        {
                            if (intValue > 0)
                            {
                                // Only positive numbers are shifted down; a negative number fails
                                // the range check below.
                                intValue--;
                            }
                            // A position outside the options selects none.
                            success = intValue >= 0 && intValue < this.ItemSource.Count;
                        }
                        if (success)
                        {
                            this.SelectedItem = this.ItemSource[intValue];
                        }
                        else
                        {
                            // A value that selects no option (a typed comment, too) reaches the
                            // field as it is, and a required field is checked again.
                            base.DisplayValue();
                        }
                    }
                }
                else
                {
                    // An empty Value leaves the items as they are and goes straight to the base
                    // class.
                    base.DisplayValue();
                }
            }
            // When the control is editable, a match above has already rewritten Value to the
            // chosen Description, so "2" ends up showing the second option's Description. On a
            // read-only control the selection is skipped, and both Value and StringValue stay "2".
            if (this.ShowValue)
            {
                this.StringValue = this.Value;
            }
        }
        /// <summary>
        /// Read-only paints the border and text of every item in DisabledColor. Becoming editable
        /// restores NormalColor only to items whose border is still DisabledColor.
        /// </summary>
        public override void SetReadOnlyState()
        {
            if (this.ItemSource != null)
            {
                if (this.IsReadOnly)
                {
                    foreach (MultiToggleViewOption item in this.ItemSource)
                    {
                        item.BorderColor = this.DisabledColor;
                        item.TextColor = this.DisabledColor;
                    }
                }
                else
                {
                    foreach (MultiToggleViewOption item in this.ItemSource)
                    {
                        if (item.BorderColor == this.DisabledColor)
                        {
                            item.BorderColor = this.NormalColor;
                            item.TextColor = this.NormalColor;
                        }
                    }
                }
            }
            base.SetReadOnlyState();
        }
        /// <summary>
        /// Runs only while ItemSource is null, so calls after the first do nothing.
        /// </summary>
        public void GenerateListViewItems()
        {
            if (ItemSource == null)
            {
                List<MultiToggleViewOption> list = new List<MultiToggleViewOption>();
                int counter = 0;
                // The height starts at one row plus 20, and each further row of three adds
                // ItemHeight + 7. With ItemHeight 60 and 7 options that is 80 + 67 + 67 = 214, and
                // the heading makes GridLength 274.
                double height = this.ItemHeight + 20;
                foreach (MultiToggleOption option in this.OriginalItems)
                {
                    if (counter == 3)
                    {
                        counter = 0;
                        height += this.ItemHeight + 7;
                    }
                    MultiToggleViewOption newModel = new MultiToggleViewOption()
                    {
                        Description = option.Description,
                        DisplayColor = Color.White,
                        BorderColor = this.NormalColor,
                        Height = this.ItemHeight,
                        TextColor = this.NormalColor,
                        SelectedCommand = this.SelectedOptionCommand
                    };
                    // Each item is its own command parameter, so a tap hands that item to
                    // SelectedOption.
                    newModel.CommandParameter = newModel;
                    if (this.IsReadOnly)
                    {
                        newModel.BorderColor = this.DisabledColor;
                        newModel.TextColor = this.DisabledColor;
                    }
                    list.Add(newModel);
                    counter++;
                }
                // CollectionHeight covers only the buttons; GridLength adds 60 more for the
                // heading when it is shown.
                this.CollectionHeight = new GridLength(height);
                if (this.ShowHeading)
                {
                    height += 60;
                }
                this.GridLength = new GridLength(height);
                this.ItemSource = list;

                // Cleared first so that the setter sees a change when the matched item is
                // assigned.
                this.SelectedItem = null;
                int intValue = 0;
                // Uses the same Description-or-1-based-position lookup as DisplayValue, but a
                // Value that matches nothing leaves no item selected and does not call
                // base.DisplayValue.
                MultiToggleViewOption model = this.ItemSource.Find(x => x.Description == this.Value);
                if (model != null)
                {
                    // On a read-only control the setter ignores this, so no item is highlighted.
                    SelectedItem = model;
                }
                else
                {
                    bool success = int.TryParse(this.Value, out intValue);
                    if (success)
                    {
                        if (intValue > 0)
                        {
                            intValue--;
                        }
                        // A position outside the options selects none.
                        success = intValue >= 0 && intValue < ItemSource.Count;
                    }
                    if (success)
                    {
                        SelectedItem = ItemSource[intValue];
                    }
                }
                // Runs the base required-state check once the items exist.
                base.SetRequiredState();
            }
        }

        /// <summary>
        /// Target of SelectedOptionCommand; it routes the tapped item through the SelectedItem
        /// setter.
        /// </summary>
        private void SelectedOption(MultiToggleViewOption obj)
        {
            this.SelectedItem = obj;
        }
    }
}
