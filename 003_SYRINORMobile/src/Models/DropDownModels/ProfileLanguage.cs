/*
 * Dropdown option wrapping a language, exposing its id as a string and its name for display.
 */
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Workflow;
using Controls.Models;
using Controls.Models.Interfaces;
using Controls.ViewModel.Common;


namespace SYRINOR.Mobile.Models.DropDownModels
{
    public class ProfileLanguage : IDropdownOption
    {
        /// <summary>
        /// The language is dereferenced at once, so a null argument throws. Id is the numeric id as
        /// text; for example, 3 becomes "3".
        /// </summary>
        public ProfileLanguage(SYRINOR.Core.Models.Language language)
        {
            Language = language;
            Id = language.Id.ToString();
            LanguageName = language.LanguageName;
        }

        public SYRINOR.Core.Models.Language Language { get; set; }

        public string Id { get; set; }
        public string LanguageName { get; set; }
        public Xamarin.Forms.Command Command { get; set; }
        public IDropdownOption CommandParameter { get; set; }

        public void Deselect()
        {
        }

        public void Select()
        {
        }
    }
}
