/*
 * Reusable Xamarin.Forms view that builds its compiled XAML layout when constructed and returns
 * its binding context as a roles list view model.
 */
using SYRINOR.Mobile.ViewModels;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYRINOR.Mobile.Views.Custom
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RolesList : ContentView
    {
        public RolesList()
        {
            InitializeComponent();
        }

        public RolesListViewModel GetViewModel()
        {
            // A null BindingContext returns null, but a context of any other type throws
            // InvalidCastException.
            return (RolesListViewModel)BindingContext;
        }
    }
}
