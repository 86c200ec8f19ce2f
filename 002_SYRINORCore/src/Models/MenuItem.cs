/*
 * Builds a menu tree: each item names its parent by ParentMenuItemId and holds its children in
 * MenuItems, along with an icon, title, path and sort order.
 */
using SYRINOR.Core.Common;
using System.Collections.Generic;

namespace SYRINOR.Core.Models
{
    public class MenuItem : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return MenuItemId;
            }
            set {
                MenuItemId = value;
            }
        }
        public int MenuItemId { get; set; }
        /// <summary>
        /// Being an int, this can never be null; it is 0 by default.
        /// </summary>
        public int ParentMenuItemId { get; set; }
        public string Icon { get; set; }
        public string Title { get; set; }
        public string Path { get; set; }
        public int Order { get; set; }
        public virtual IEnumerable<MenuItem> MenuItems { get; set; }
    }
}
