/*
 * Pairs a mobile menu setting with its items. The constructor sets both to empty objects, so
 * readers need no null checks unless a caller assigns null later.
 */
using System.Collections.Generic;
using SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{
    public class MobileMenuItemsViewModel
    {
        public MobileMenuItemsViewModel()
        {
            MobileMenuSetting = new MobileMenuSetting();
            MobileMenuItems = new List<MobileMenuItem>();
        }

        public MobileMenuSetting MobileMenuSetting { get; set; }
        public IEnumerable<MobileMenuItem> MobileMenuItems { get; set; }
    }
}
