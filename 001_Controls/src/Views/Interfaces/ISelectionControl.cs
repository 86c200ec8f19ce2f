using System.Collections.Generic;
using System.Threading.Tasks;
using Controls.Models;

namespace Controls.Views.Interfaces
{
    /// <summary>
    /// A control that opens a selection popup and returns the chosen items of type T.
    /// </summary>
    public interface ISelectionControl
    {
        Task<List<T>> InvokeSelectionPopupAsync<T>(ListOptionsPopupSettings dropDownPopupSettings);
    }

}
