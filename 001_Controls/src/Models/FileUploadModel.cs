/*
 * Describes one uploaded file for display, with icons, colours and view and delete commands. Only
 * DustbinColor raises a change notification, so the other values must be set before the item is
 * bound to a view.
 */
using Controls.ViewModel.Common;
using Xamarin.Forms;

namespace Controls.Models
{
    public class FileUploadModel : BaseViewModel
    {
        #region Properties

        public string FileUploadModelId { get; set; }

        public string FileName { get; set; }

        public string FileIcon { get; set; }

        public string UploadedIcon { get; set; }

        public Color Color { get; set; }

        public Color DustbinColor 
        { 
            get => dustbinColor; 
            
            set
            {
                dustbinColor = value;

                Changed("DustbinColor");
            }
        }

        public Command<string> DeleteFileCommand { get; set; }

        public Command<string> ViewFileCommand { get; set; }

        public bool IsValid { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// Private backing value for DustbinColor; writing it directly skips the notification.
        /// </summary>
        Color dustbinColor { get; set; }
        #endregion
    }
}
