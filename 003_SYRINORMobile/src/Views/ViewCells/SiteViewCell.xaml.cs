/*
 * Supplies a list cell whose content is built from compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.ViewCells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SiteViewCell : ViewCell
	{
		public SiteViewCell()
		{
			InitializeComponent();
		}
	}
}
