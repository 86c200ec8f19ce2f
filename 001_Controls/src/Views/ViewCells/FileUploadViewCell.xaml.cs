/*
 * Defines a list cell whose layout comes from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views.ViewCells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FileUploadViewCell : ViewCell
    {
        public FileUploadViewCell()
        {
            // Builds the cell's views from that XAML, so the cell would be empty without it.
            InitializeComponent();
        }
    }
}
