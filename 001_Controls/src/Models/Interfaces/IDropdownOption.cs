using Xamarin.Forms;

namespace Controls.Models.Interfaces
{
    /// <summary>
    /// Dropdown option with an id, a command and a parameter typed as another option, plus select
    /// and deselect.
    /// </summary>
    public interface IDropdownOption
    {
        string Id { get; set; }
        Command Command { get; set; }
        IDropdownOption CommandParameter { get; set; }
        void Select();
        void Deselect();
    }
}
