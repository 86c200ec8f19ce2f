/*
 * Puts a grid view in front of an MFGridViewModel that it reads from its BindingContext. The
 * constructor gives the view model's Logic the form column, transaction data and global
 * parameters, and gives its VisualModel the named layouts and buttons. It then calls Initialize
 * and subscribes to the view model's full-screen request. The other members forward to the view
 * model and do nothing, or return null, when there is no view model.
 */
using System.Collections.Generic;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.ViewModels;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using SYRINOR.Mobile.Logic;

namespace SYRINOR.Mobile.Views.MFGrid
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MFGrid : ContentView
    {
        // A C# reference to the toolkit, so that XamlC resolves its xmlns in every XAML file.
        internal static readonly System.Type TouchEffectType = typeof(TouchEffect);

        public event MFGridViewModel.EnterFullScreenModeEvent EnterFullScreenMode;
        public StackLayout OriginalParent { get; set; }
        public Image MaximizeIcon => maximizeIcon;

        public bool IsValid => ViewModel.IsValid;

        public MFGrid(FormColumn formColumn, List<Dictionary<string, object>> transactionData, IEnumerable<QueryParameter> globalParameterList)
        {
            // The named elements handed over below, such as HeadingsLayout, are only assigned once
            // this call runs.
            InitializeComponent();

            if (ViewModel != null)
            {
                ViewModel.Logic.FormColumn = formColumn;
                ViewModel.Logic.TransactionData = transactionData;
                ViewModel.VisualModel.HeadingsLayout = HeadingsLayout;
                ViewModel.VisualModel.ContentLayout = ContentLayout;
                ViewModel.VisualModel.BackgroundLayout = BackgroundLayout;
                ViewModel.VisualModel.ActionLayout = ActionLayout;
                ViewModel.VisualModel.ContentScrollView = ContentScrollView;
                ViewModel.VisualModel.EditButton = EditButton;
                ViewModel.VisualModel.CopyButton = CopyButton;
                ViewModel.VisualModel.DeleteButton = DeleteButton;
                ViewModel.Logic.GlobalParameterList = globalParameterList;
                // Runs after every input above is assigned, so Initialize sees all of them.
                ViewModel.Initialize();
                // Subscribed after Initialize, so a full-screen request raised during Initialize
                // is not forwarded.
                ViewModel.EnterFullScreenMode += ViewModel_EnterFullScreenMode;
            }
        }

        /// <summary>
        /// Null when BindingContext is null; a BindingContext of any other type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public MFGridViewModel ViewModel => (MFGridViewModel)BindingContext;

        public void ProcessCalculatedValue(long key, string value, string formula)
        {
            if(ViewModel != null)
            {
                ViewModel.ProcessCalculatedValue(key, value, formula);
            }
        }

        public void SetRelatedObjects(Dictionary<long, FieldView> relatedFields)
        {
            if(ViewModel != null)
            {
                ViewModel.Logic.RelatedObjects = relatedFields;
            }
        }

        public MFGridLogic GetLogic()
        {
            if (ViewModel != null)
            {
                return ViewModel.Logic;
            }
            // Callers must handle null here when BindingContext is unset.
            return null;
        }

        /// <summary>
        /// The grid argument is ignored; the event is raised again with this view, so subscribers
        /// receive the view rather than the view model's argument.
        /// </summary>
        private void ViewModel_EnterFullScreenMode(MFGrid grid)
        {
            EnterFullScreenMode?.Invoke(this);
        }
    }
}
