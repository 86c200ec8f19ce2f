/*
 * Holds the single MenuItem being edited alongside the full collection of menu items.
 */
using System.Collections.Generic;
using SYRINOR.Core.Models;

namespace SYRINOR.Core.ViewModels
{
    #region class MenuItemsViewModel

    /// <summary>
    /// Menu Items View Model.
    /// </summary>
    public class MenuItemsViewModel
    {
        #region Public Properties

        public MenuItem MenuItem { get; set; }
        public IEnumerable<MenuItem> MenuItems { get; set; }

        #endregion
    }

    #endregion
}
