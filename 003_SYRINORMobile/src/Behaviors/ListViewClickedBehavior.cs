/*
 * Clears a ListView's selection whenever any of its properties changes, so a tapped row does not
 * stay selected. The handler is hooked up on attach and removed on detach.
 */
using SYRINOR.Core.Models.Workflow;
using System;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Behaviors
{
    public class ListViewClickedBehavior : Behavior<ListView>
    {
        protected override void OnAttachedTo(ListView bindable)
        {
            bindable.PropertyChanged += PropertyChanged;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            bindable.PropertyChanged -= PropertyChanged;
        }

        void PropertyChanged(object sender, EventArgs e)
        {
            try
            {
                ListView list = (ListView)sender;
                if (list.SelectedItem != null)
                {
                    // Setting null raises PropertyChanged again, but the null check above stops
                    // that second call from recursing.
                    list.SelectedItem = null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
        }
    }
}
