/*
 * Holds the shared state of a form input control (value, placeholder, colours, read-only and
 * required flags, bounds and keyboard) and exposes it to the view through change notifications and
 * four events. Setting Value, IsReadOnly or IsRequired starts one validation chain.
 * SetReadOnlyState either forces a valid, disabled look, or restores NormalColor and calls
 * SetRequiredState. SetRequiredState derives IsValid from IsRequired and whether the text is
 * empty, then ValidateMinMaxValues checks the text's length against the bounds. Every IsValid
 * assignment recolours the control and raises ValidChanged, so one pass can raise it several
 * times. ScanCommand and InfoCommand forward taps as ScanEvent and InfoEvent.
 */
using Controls.Common;
using Controls.Interfaces;

using Xamarin.Essentials;
using Xamarin.Forms;

namespace Controls.ViewModel.Common
{
    /// <summary>
    /// Subclasses change behaviour by overriding the virtual validation steps and the ColorChanged
    /// hook.
    /// </summary>
    public abstract class ControlBaseViewModel : BaseViewModel
    {
        public ControlBaseViewModel()
        {
            // Services are resolved once here; the scan path below fetches IPopups again instead
            // of using PopupLogic.
            PopupLogic = DependencyService.Get<IPopups>();
            PermissionLogic = DependencyService.Get<IPermissions>();
            FileLogic = DependencyService.Get<IUploadFile>();
            ScanCommand = new Command<string>(ScanClicked);
            InfoCommand = new Command<string>(InfoClicked);
            // IsValid runs its setter here and copies the not-yet-set NormalColor into Color. The
            // NormalColor assignment below then finds Color matching neither DisabledColor nor
            // ErrorColor, so Color becomes black.
            IsValid = true;
            ErrorColor = Color.Red;
            DisabledColor = Color.Gray;
            NormalColor = Color.Black;
        }

        public delegate void ValidEventHandler(bool valid);

        public delegate void ValueEventHandler(string value);

        public delegate void ScanEventHandler(string scanResult, ControlView view);

        public delegate void InfoEventHandler(ControlBaseViewModel model);

        public event ValueEventHandler ValueChanged;

        public event ValidEventHandler ValidChanged;

        public event ScanEventHandler ScanEvent;

        public event InfoEventHandler InfoEvent;

        #region Property

        /// <summary>
        /// These private auto-properties act as backing fields; the public properties below add
        /// notification and side effects.
        /// </summary>
        private decimal? maxValue { get; set; }
        private decimal? minValue { get; set; }
        private string value { get; set; }
        private string placeHolder { get; set; }
        private string errorString { get; set; }
        private bool isReadOnly { get; set; }
        private bool isRequired { get; set; }
        private Color color { get; set; }
        private Color normalColor { get; set; }
        private Color errorColor { get; set; }
        private Color disabledColor { get; set; }
        private bool isValid { get; set; }
        private bool isScanField { get; set; }
        private bool showInfoField { get; set; }
        private int dataType { get; set; }
        private Keyboard keyboard { get; set; }
        private bool barcodeIsLoading { get; set; }

        #endregion Property

        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                // Equal text is ignored, so re-setting the same value neither notifies nor re-runs
                // validation.
                if (this.value != value)
                {
                    this.value = value;
                    Changed();
                    // DisplayValue raises ValueChanged with the new text and re-runs the whole
                    // validation chain.
                    DisplayValue();
                }
            }
        }

        public string PlaceHolder
        {
            get
            {
                return placeHolder;
            }
            set
            {
                placeHolder = value;
                Changed();
            }
        }

        public string ErrorString
        {
            get
            {
                return errorString;
            }
            set
            {
                errorString = value;
                Changed();
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return isReadOnly;
            }
            set
            {
                if (value != isReadOnly)
                {
                    isReadOnly = value;
                    Changed();
                    SetReadOnlyState();
                }
            }
        }

        public bool IsRequired
        {
            get
            {
                return isRequired;
            }
            set
            {
                if (value != isRequired)
                {
                    isRequired = value;
                    Changed();
                    SetRequiredState();
                }
            }
        }

        public Color Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
                Changed();
                // ColorChanged runs after every assignment, even when the colour is unchanged,
                // which gives subclasses a hook to repaint.
                ColorChanged();
            }
        }

        public Color NormalColor
        {
            get
            {
                return normalColor;
            }
            set
            {
                normalColor = value;
                Changed();
                // Color follows the new NormalColor only while the control shows its normal state;
                // a disabled or error colour is kept until validation or read-only logic resets
                // it.
                if (Color != DisabledColor && Color != ErrorColor)
                {
                    Color = value;
                }
            }
        }

        public Color DisabledColor
        {
            get
            {
                return disabledColor;
            }
            set
            {
                disabledColor = value;
                Changed();
            }
        }

        public Color ErrorColor
        {
            get
            {
                return errorColor;
            }
            set
            {
                errorColor = value;
                Changed();
            }
        }

        public decimal? MaxValue
        {
            get
            {
                // An unset bound reads as decimal.MaxValue here and decimal.MinValue for MinValue,
                // so no length fails it. The setters ignore null, so once a bound is set it cannot
                // be cleared.
                if (maxValue == null)
                {
                    maxValue = decimal.MaxValue;
                }
                return maxValue;
            }
            set
            {
                if (value != null)
                {
                    maxValue = value;
                }
            }
        }

        public decimal? MinValue
        {
            get
            {
                if (minValue == null)
                {
                    minValue = decimal.MinValue;
                }
                return minValue;
            }
            set
            {
                if (value != null)
                {
                    minValue = value;
                }
            }
        }

        public bool IsValid
        {
            get
            {
                return isValid;
            }
            set
            {
                // There is no equality check: every assignment notifies, recolours and raises
                // ValidChanged, even when the value is unchanged.
                isValid = value;
                Changed();
                if (value)
                {
                    Color = NormalColor;
                }
                else
                {
                    Color = Color.Red;
                }
                ValidChanged?.Invoke(value);
            }
        }

        public bool IsScanField
        {
            get
            {
                return isScanField;
            }
            set
            {
                isScanField = value;
                Changed();
            }
        }

        public bool ShowInfoField
        {
            get
            {
                return showInfoField;
            }
            set
            {
                showInfoField = value;
                Changed();
            }
        }

        public int DataType
        {
            get
            {
                return dataType;
            }
            set
            {
                dataType = value;
                // Values 2 and 3 select the numeric keyboard; every other value, including the
                // default 0, selects the default keyboard. Keyboard is set before DataType's own
                // notification.
                if (value == 2 || value == 3)
                {
                    Keyboard = Keyboard.Numeric;
                }
                else
                {
                    Keyboard = Keyboard.Default;
                }
                Changed();
            }
        }

        public Keyboard Keyboard
        {
            get
            {
                return keyboard;
            }
            set
            {
                keyboard = value;
                Changed();
            }
        }

        public bool BarcodeIsLoading
        {
            get
            {
                return barcodeIsLoading;
            }
            set
            {
                barcodeIsLoading = value;
                Changed();
            }
        }

        public IPopups PopupLogic { get; }

        public IPermissions PermissionLogic { get; }
        public IUploadFile FileLogic { get; }

        public Command<string> ScanCommand { get; }

        public Command<string> InfoCommand { get; }

        public virtual void DisplayValue()
        {
            ValueChanged?.Invoke(value);
            SetReadOnlyState();
        }

        public virtual void SetReadOnlyState()
        {
            if (IsReadOnly)
            {
                // Color must be assigned after IsValid, because the IsValid setter resets Color to
                // NormalColor.
                IsValid = true;
                Color = DisabledColor;
            }
            else
            {
                Color = NormalColor;
                // For editable controls the required-state check decides the final colour, because
                // it sets IsValid again.
                SetRequiredState();
            }
        }

        public virtual void SetRequiredState()
        {
            // Example: with IsRequired true and Value "ab", IsValid is set to false and then to
            // true, raising ValidChanged(false) and then ValidChanged(true) before the bounds
            // check. With IsRequired false it starts out true.
            IsValid = !IsRequired;
            if (!string.IsNullOrEmpty(Value))
            {
                IsValid = true;
            }
            ValidateMinMaxValues();
        }

        public virtual void ValidateMinMaxValues()
        {
            if (IsValid)
            {
                if (!string.IsNullOrEmpty(Value))
                {
                    // The text's length is compared with the bounds, not its numeric value. With
                    // MaxValue 5, "123456" (length 6) becomes invalid, while "99999" (length 5)
                    // stays valid. Values that are already invalid, or empty, are left unchanged.
                    if (Value.Length > MaxValue)
                    {
                        IsValid = false;
                    }
                    else if (Value.Length < MinValue)
                    {
                        IsValid = false;
                    }
                }
            }
        }

        public virtual void ColorChanged()
        {
        }

        private async void ScanClicked(string str)
        {
            if (IsReadOnly)
            {
                return;
            }

            try
            {
                // Scanning starts only once camera permission is granted; otherwise nothing
                // happens and no event fires.
                if (await PermissionLogic.GetCameraPermissions() == PermissionStatus.Granted)
                {
                    BarcodeIsLoading = true;
                    var barcodeScannerService = DependencyService.Get<IPopups>();
                    var scanResult = await barcodeScannerService.GetBarcodeScannerResultAsync("");
                    // An empty or null result raises no ScanEvent; when the event is raised, the
                    // view argument is always null.
                    if (!string.IsNullOrEmpty(scanResult))
                    {
                        ScanEvent?.Invoke(scanResult, null);
                    }
                    BarcodeIsLoading = false;
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message ?? "");
            }
        }

        private void InfoClicked(string str)
        {
            // The command parameter is ignored; subscribers receive this view model.
            InfoEvent?.Invoke(this);
        }
    }
}
