namespace Controls.ViewModel.Common
{
    /// <summary>
    /// Base for fields whose tap lets the app fill a selection list (drop-down, finder): the
    /// spinner shows from the tap until the app ends loading through IsLoading or CancelLoading.
    /// </summary>
    public abstract class SelectionViewModel : ControlBaseViewModel
    {
        public bool IsLoading
        {
            get => this.isLoading;
            set
            {
                this.isLoading = value;
                Changed();
                Changed(nameof(ShowWhenLoading));
                Changed(nameof(HideWhenLoading));
            }
        }

        public bool ShowWhenLoading => this.IsLoading;

        public bool HideWhenLoading => !this.IsLoading;

        private bool isLoading { get; set; }

        public void CancelLoading()
        {
            this.IsLoading = false;
        }

        /// <summary>
        /// Read-only fields and taps while a list is loading start nothing.
        /// </summary>
        protected bool StartLoading()
        {
            if (this.IsReadOnly || this.IsLoading)
            {
                return false;
            }
            this.IsLoading = true;
            return true;
        }
    }
}
