/*
 * Holds the settings for a floating action button: spacing, the routing actions it lists, its
 * colour, animation time and command.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using SYRINOR.Core.Models.Global;

namespace SYRINOR.Mobile.Models
{
    public class FloatButtonData
    {
        public Double Spacing { get; set; }
        public List<RoutingAction> ActionList { get; set; }
        public Color ButtonColor { get; set; }
        public uint AnimationTime { get; set; }
        public Command ButtonCommand { get; set; }
    }
}
