using System;
using System.ComponentModel;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Controls.Interfaces;
using Controls.ViewModel.Common;
using static Controls.Helpers.Debug;

namespace Controls.Common
{
    /// <summary>
    /// Base for input controls; its properties pass through to a ControlBaseViewModel held as
    /// BindingContext.
    /// </summary>
    public abstract class ControlView : ContentView
    {
        #region Public delegates
        public new delegate void UnfocusedEventHandelr(object sender);
        #endregion
        #region Public events
        public event ControlBaseViewModel.ScanEventHandler ScanEvent;
        public event ControlBaseViewModel.InfoEventHandler InfoEvent;
        /// <summary>
        /// Event that will be invoked when value of the field is  changed.
        /// </summary>
        public event ControlBaseViewModel.ValueEventHandler ValueChanged;
        public event ControlBaseViewModel.ValidEventHandler ValidChanged;

        public event UnfocusedEventHandelr UnfocusedEvent;
        #endregion
        #region Public properties
        /// <summary>
        /// Value of the control
        /// </summary>
        public string Value
        {
            get => ViewModel.Value;
            set => ViewModel.Value = value;
        }
        /// <summary>
        /// PlaceHolder of the control
        /// </summary>
        public string PlaceHolder
        {
            get => ViewModel.PlaceHolder;
            set => ViewModel.PlaceHolder = value;
        }
        /// <summary>
        /// Error String
        /// </summary>
        public string ErrorString
        {
            get => ViewModel.ErrorString;
            set => ViewModel.ErrorString = value;
        }
        /// <summary>
        /// If True, the control will be disabled.
        /// </summary>
        public bool IsReadOnly
        {
            get => ViewModel.IsReadOnly;
            set => ViewModel.IsReadOnly = value;
        }
        /// <summary>
        /// Determine if the control is required. If control is required and Value is NULL, WHITESPACE or EMPTY the validation must fail.
        /// </summary>
        public bool IsRequired
        {
            get => ViewModel.IsRequired;
            set => ViewModel.IsRequired = value;
        }
        /// <summary>
        /// Maximum value that will be accepted on control validation. If it is null, then no value checks must be done. If Integer, validation must check if the control value con be parsed to a valid integer and compare on the current value.
        /// </summary>
        public decimal? MaxValue
        {
            get => ViewModel.MaxValue;
            set => ViewModel.MaxValue = value;
        }
        /// <summary>
        /// Minimum value that will be accepted on control validation. If it is null, then no value checks must be done. If Integer, validation must check if the control value con be parsed to a valid integer and compare on the current value.
        /// </summary>
        public decimal? MinValue
        {
            get => ViewModel.MinValue;
            set => ViewModel.MinValue = value;
        }
        /// <summary>
        /// True if control is Valid, False if Invalid.
        /// </summary>
        public bool IsValid
        {
            get => ViewModel.IsValid;
            set => ViewModel.IsValid = value;
        }
        /// <summary>
        /// Data type of the Field. The list should contain minimum DataTypes: Text, Integer, Decimal, DateTime, YesNo
        /// </summary>
        public int DataType
        {
            get => ViewModel.DataType;
            set => ViewModel.DataType = value;
        }
        /// <summary>
        /// Determine if the Scan field will be visible.
        /// </summary>
        public bool IsScanField
        {
            get => ViewModel.IsScanField;
            set => ViewModel.IsScanField = value;
        }

        /// <summary>
        /// Determine if the Info field will be visible.
        /// </summary>
        public bool ShowInfo
        {
            get => ViewModel.ShowInfoField;
            set => ViewModel.ShowInfoField = value;
        }

        /// <summary>
        /// Field text color
        /// </summary>
        public Color Color
        {
            get => ViewModel.Color;
            set => ViewModel.Color = value;
        }
        public Color NormalColor
        {
            get => ViewModel.NormalColor;
            set => ViewModel.NormalColor = value;
        }
        public Color ErrorColor
        {
            get => ViewModel.ErrorColor;
            set => ViewModel.ErrorColor = value;
        }
        public Color DisabledColor
        {
            get => ViewModel.DisabledColor;
            set => ViewModel.DisabledColor = value;
        }
        #endregion
        #region Private property
        /// <summary>
        /// View Model of the Control
        /// </summary>
        private ControlBaseViewModel ViewModel => (ControlBaseViewModel)BindingContext;
        #endregion
        #region Public methods
        /// <summary>
        /// Must be called after BindingContext is set; otherwise view model events never reach this
        /// control's events, and each extra call subscribes again.
        /// </summary>
        public void Init()
        {
            // Connect event handler
            ViewModel.ScanEvent += ScanEventTriggered;
            ViewModel.InfoEvent += InfoEventTriggered;
            ViewModel.ValueChanged += ValueChangedTriggered;
            ViewModel.ValidChanged += ValidChangedTriggered;
        }

        public void Unfocused(object sender)
        {
            UnfocusedEvent?.Invoke(sender);
        }


        /// <summary>
        /// When the placeholder colour changes, the Entry or Editor text takes the same colour;
        /// exact type match means subclasses are ignored.
        /// </summary>
        public void SpecialEventPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(InputView.PlaceholderColor))
            {
                if (sender.GetType() == typeof(Entry))
                {
                    var tempEntry = (Entry)sender;
                    tempEntry.TextColor = tempEntry.PlaceholderColor;
                }
                else if (sender.GetType() == typeof(Editor))
                {
                    var tempEditor = (Editor)sender;
                    tempEditor.TextColor = tempEditor.PlaceholderColor;
                }
            }

            // Logs every text change of a plain Entry.
            if (sender.GetType() == typeof(Entry))
            {
                if (e.PropertyName == nameof(InputView.Text))
                {
                    var tempEntry = (Entry)sender;
                    Log(MethodBase.GetCurrentMethod(), message: tempEntry.Text);
                }
            }
        }
        #endregion
        #region Private methods
        /// <summary>
        /// This event will execute when the validity is changed on viewmodel.
        /// </summary>
        private void ValidChangedTriggered(bool valid)
        {
            // Exceptions from subscribers are written to the console and swallowed, so one failing
            // handler cannot break the view model.
            try
            {
                ValidChanged?.Invoke(valid);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// This event will execute when the value is changed on viewmodel.
        /// </summary>
        private void ValueChangedTriggered(string value)
        {
            try
            {
                ValueChanged?.Invoke(value);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private void InfoEventTriggered(ControlBaseViewModel model)
        {
            // Passes this control's view model, not the received argument.
            InfoEvent?.Invoke(ViewModel);
        }

        private void ScanEventTriggered(string scanResult, ControlView view)
        {
            // Passes this control as the sender, replacing the view passed in.
            ScanEvent?.Invoke(scanResult, this);
        }
        #endregion
    }
}
