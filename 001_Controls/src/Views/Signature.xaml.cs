/*
 * Wraps a signature-capture view whose settings are held by the SignatureViewModel in its binding
 * context. Every public property and RenameFile pass straight through to that view model. Its
 * Signed and SignatureNotFound events are re-raised from this control, so callers subscribe to the
 * control rather than the view model.
 */
using Controls.ViewModel;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Controls.ViewModel.SignatureViewModel;

namespace Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Signature : Controls.Common.ControlView
    {
        /// <summary>
        /// 서명 완료 시
        /// </summary>
        public event SignedEventHandler Signed;

        /// <summary>
        /// 서명 된 서명 이미지가 없을 때
        /// </summary>
        public event SignatureNotFoundHandler SignatureNotFound;

        /// <summary>
        /// Signature
        /// </summary>
        public Signature()
        {
            InitializeComponent();
            Init();

            // The view model is read only after InitializeComponent and Init have run. If
            // BindingContext is null or not a SignatureViewModel, the cast or the subscriptions
            // below throw.
            SignatureViewModel = (SignatureViewModel)BindingContext;
            // Subscribed once per instance; the handlers below turn view-model notifications into
            // this control's own events.
            SignatureViewModel.Signed += SignatureViewModel_Signed;
            SignatureViewModel.SignatureNotFound += SignatureViewModel_SignatureNotFound;
        }

        /// <summary>
        /// MediaFile
        /// </summary>
        public Models.LocalMediaFile MediaFile
        {
            // The control keeps no copy of these values, so a read after a write returns whatever
            // the view model stores.
            get => SignatureViewModel.MediaFile;
            set => SignatureViewModel.MediaFile = value;
        }

        /// <summary>
        /// IsLoading
        /// </summary>
        public bool IsLoading
        {
            get => SignatureViewModel.IsLoading;
            set => SignatureViewModel.IsLoading = value;
        }


        /// <summary>
        /// SignAboveTheLineText
        /// </summary>
        public string SignAboveTheLineText
        {
            get => SignatureViewModel.SignAboveTheLineText;
            set => SignatureViewModel.SignAboveTheLineText = value;
        }
        /// <summary>
        /// ClearSignatureText
        /// </summary>
        public string ClearSignatureText
        {
            get => (string)SignatureViewModel.ClearSignatureText;
            set => SignatureViewModel.ClearSignatureText = value;
        }

        /// <summary>
        /// OkText
        /// </summary>
        public string OkText
        {
            get => SignatureViewModel.OkText;
            set => SignatureViewModel.OkText = value;
        }

        /// <summary>
        /// SignatureViewModel
        /// </summary>
        private ViewModel.SignatureViewModel SignatureViewModel { get; set; }


        /// <summary>
        /// RenameFile
        /// </summary>
        /// <param name="newValue"></param>
        public void RenameFile(string newValue)
        {
            SignatureViewModel.RenameFile(newValue);
        }

        /// <summary>
        /// SignatureViewModel_Signed
        /// </summary>
        /// <param name="signature"></param>
        private void SignatureViewModel_Signed(Signature signature)
        {
            // The view model's argument is ignored and this control is passed instead; with no
            // subscribers nothing is raised.
            Signed?.Invoke(this);
        }

        /// <summary>
        /// SignatureViewModel_SignatureNotFound
        /// </summary>
        /// <param name="signature"></param>
        private void SignatureViewModel_SignatureNotFound(Signature signature)
        {
            // Forwarded the same way as Signed, with this control as the sender.
            SignatureNotFound?.Invoke(this);
        }
    }
}
