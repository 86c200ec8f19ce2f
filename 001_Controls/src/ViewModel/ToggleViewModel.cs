/*
 * Backs an on/off switch whose Value is the text "true" or "false". IsChecked writes that text
 * when it changes, and DisplayValue reads Value back through Permute.ObjToBool, falling back to
 * false. A read-only state disables the switch, and a required toggle is valid only while it is
 * checked.
 */
using System;
using Controls.Helpers;
using Controls.ViewModel.Common;

namespace Controls.ViewModel
{
	public class ToggleViewModel : ControlBaseViewModel
	{
		public ToggleViewModel()
		{
			this.IsEnabled = true;
		}

		public bool IsChecked
		{
			get
			{
				return this.isChecked;
			}
			set
			{
				if (value != this.isChecked)
				{
					// Exceptions from the change handling are swallowed after the new state is
					// already stored.
					try
					{
						this.isChecked = value;
						Changed("IsChecked");
						// bool.ToString gives "True" or "False", lowered here to "true" or
						// "false".
						this.Value = this.isChecked.ToString().ToLower();
					}
					catch (Exception)
					{
					}
				}
				
			}
		}
		public bool IsEnabled
		{
			get
			{
				return this.isEnabled;
			}
			set
			{
				this.isEnabled = value;
				Changed("IsEnabled");
			}
		}
	
		private bool isChecked { get; set; }
		private bool isEnabled { get; set; }

		public override void DisplayValue()
		{
			// A Value that ObjToBool can't read counts as false, which unchecks the switch.
			if (Permute.ObjToBool(this.Value,false) != this.IsChecked)
			{
            	this.IsChecked = Permute.ObjToBool(this.Value, false);
			}
            
			base.DisplayValue();
		}
		public override void SetReadOnlyState()
		{
			this.IsEnabled = !this.IsReadOnly;
			base.SetReadOnlyState();
		}
		public override void SetRequiredState()
		{
			// Read-only toggles keep their current IsValid.
			if (!this.IsReadOnly)
			{
				if (this.IsRequired)
				{
                    this.IsValid = this.IsChecked;
				}
				else
				{
					this.IsValid = true;
				}
			}
		}
	}
}
