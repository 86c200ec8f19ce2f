/*
 * Wraps a hosted input view in a templated layout with an optional scan tap area, an optional info
 * tap area, an error label and adjustable row and column sizes. Each bindable property's
 * propertyChanged callback calls the matching CLR setter, which stores the value with SetValue and
 * then copies it onto named XAML elements such as ScannerWidth, InfoWidth, ErrorHeight or
 * ScanFrame. So a value arrives the same way whether it comes from a binding or from code. Setting
 * View places the control in ContentLayout and hooks its SizeChanged, which forwards positive
 * sizes of StackLayout or Grid hosts through ViewSizeChanged. The named elements exist only after
 * InitializeComponent, so the setters can run only on a constructed instance.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views.Common
{
    /// <summary>
    /// Template around an input control
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlsTemplate : ContentView
    {
        /// <summary>
        /// Backing field for the View property; ContentLayout also holds the same control as its
        /// first child.
        /// </summary>
        private View view { get; set; }

        //Reports the new width and height of the hosted view
        public delegate void SizeChangedEventHandler(double width, double height);
        //Create event
        public event SizeChangedEventHandler ViewSizeChanged;

        //Construct
        public ControlsTemplate()
        {
            // Creates the named XAML elements that every setter below writes to; setting a
            // property before this runs would dereference null elements.
            InitializeComponent();
        }

        //Properties - BindableProperty and get set

        //Is this textfiled a scanner
        public static readonly BindableProperty IsScannerProperty = BindableProperty.Create(propertyName: "IsScanner", returnType: typeof(bool), declaringType: typeof(ControlsTemplate), defaultValue: false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ScannerPropertyChanged);
        /// <summary>
        ///  Set Is a scanner
        /// </summary>
        static void ScannerPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ControlsTemplate).IsScanner = (bool)newValue;
        }
        /// <summary>
        ///  Get Is a scanner
        /// </summary>
        public bool IsScanner
        {
            // Setting the value again from the callback ends there, because SetValue with an equal
            // value does not raise propertyChanged a second time.
            get { return (bool)GetValue(IsScannerProperty); }
            set
            {
                SetValue(IsScannerProperty, value);
                // Toggles the scanner column between 70 units when true and 0 when false, so the
                // scan area takes no space when unused.
                ScannerWidth.Width = value == true ? (double)70 : 0;

                // ScanFrame visibility is also written by BarcodeIsLoading; whichever setter runs
                // last decides it.
                ScanFrame.IsVisible = value;
            }
        }

        //Is this the Info field
        public static readonly BindableProperty ShowInfoFieldProperty = BindableProperty.Create(propertyName: "ShowInfoField", returnType: typeof(bool), declaringType: typeof(ControlsTemplate), defaultValue: false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ShowInfoFieldPropertyChanged);
        /// <summary>
        ///  Set Is show Info Field
        /// </summary>
        static void ShowInfoFieldPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ControlsTemplate).ShowInfoField = (bool)newValue;
        }
        /// <summary>
        ///  Get Is show Info Field
        /// </summary>
        public bool ShowInfoField
        {
            get { return (bool)GetValue(ShowInfoFieldProperty); }
            set
            {
                SetValue(ShowInfoFieldProperty, value);
                // The info column is 50 units wide when shown and collapses to 0 otherwise; unlike
                // IsScanner, no element's visibility changes.
                InfoWidth.Width = value == true ? (double)50 : 0;
            }
        }

        //Error content
        public static readonly BindableProperty ErrorStringProperty = BindableProperty.Create(propertyName: "ErrorString", returnType: typeof(string), declaringType: typeof(ControlsTemplate), defaultValue: string.Empty, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ErrorStringPropertyChanged);
        /// <summary>
        ///  Get ErrorString 
        /// </summary>
        public string ErrorString
        {
            get { return (string)GetValue(ErrorStringProperty); }
            set
            {
                SetValue(ErrorStringProperty, value);
                Error.Text = value;
                // The error row is 30 units tall for any non-empty message and 0 for null or
                // empty, e.g. "Required" gives 30 and "" hides the row.
                ErrorHeight.Height = string.IsNullOrEmpty(value) == true ? 0 : 30;
            }
        }
        /// <summary>
        ///  Set ErrorString
        /// </summary>
        static void ErrorStringPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ControlsTemplate).ErrorString = (string)newValue;
        }

        //Button Command
        public static readonly BindableProperty ScanCommandProperty = BindableProperty.Create(propertyName: "ScanCommand", returnType: typeof(Command), declaringType: typeof(ControlsTemplate), defaultValue: null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ScanCommandPropertyChanged);
        //Command
        static void ScanCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ControlsTemplate).ScanCommand = (Command)newValue;
        }
        /// <summary>
        /// Typed as Command rather than ICommand, so bindings must supply a Command instance or the
        /// cast in the callback fails.
        /// </summary>
        public Command ScanCommand
        {
            get { return (Command)GetValue(ScanCommandProperty); }
            set
            {
                SetValue(ScanCommandProperty, value);
                // Clearing first keeps exactly one tap recognizer on the scan area; without it
                // each new command would add another recognizer and the old commands would still
                // fire on tap.
                ScanStackLayout.GestureRecognizers.Clear();
                ScanStackLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = value, NumberOfTapsRequired = 1 });
            }
        }

        //Button2 Command
        public static readonly BindableProperty InfoCommandProperty = BindableProperty.Create(propertyName: "InfoCommand", returnType: typeof(Command), declaringType: typeof(ControlsTemplate), defaultValue: (Command)null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: InfoCommandPropertyChanged);
        //Command
        static void InfoCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ControlsTemplate).InfoCommand = (Command)newValue;
        }
        public Command InfoCommand
        {
            get { return (Command)GetValue(InfoCommandProperty); }
            set
            {
                SetValue(InfoCommandProperty, value);
                InfoLayout.GestureRecognizers.Clear();
                // Same single-recognizer rule as ScanCommand, applied to the info area; a null
                // command leaves a recognizer that does nothing when tapped.
                InfoLayout.GestureRecognizers.Add(new TapGestureRecognizer { Command = value, NumberOfTapsRequired = 1 });
            }
        }

        //ErrorString Color
        public static readonly BindableProperty ErrorColorProperty = BindableProperty.Create(propertyName: "ErrorColor", returnType: typeof(Color), declaringType: typeof(ControlsTemplate), defaultValue: Color.Red, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ErrorColorPropertyChanged);
        /// <summary>
        ///  Set ErrorColor
        /// </summary>
        static void ErrorColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ControlsTemplate).ErrorColor = (Color)newValue;
        }
        /// <summary>
        /// Defaults do not raise propertyChanged, so the XAML's own text color holds until a value
        /// is set explicitly.
        /// </summary>
        public Color ErrorColor
        {
            get { return (Color)GetValue(ErrorColorProperty); }
            set
            {
                SetValue(ErrorColorProperty, value);
                Error.TextColor = value;
            }
        }

        //normal color
        public static readonly BindableProperty NormalColorProperty = BindableProperty.Create(propertyName: "NormalColor", returnType: typeof(Color), declaringType: typeof(ControlsTemplate), defaultValue: Color.White, defaultBindingMode: BindingMode.TwoWay, propertyChanged: NormalColorPropertyChanged);
        /// <summary>
        ///  Set NormalColor
        /// </summary>
        static void NormalColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ControlsTemplate).NormalColor = (Color)newValue;
        }
        /// <summary>
        /// Defaults do not raise propertyChanged, so the XAML's own colors hold until a value is
        /// set explicitly.
        /// </summary>
        public Color NormalColor
        {
            get { return (Color)GetValue(NormalColorProperty); }
            set
            {
                SetValue(NormalColorProperty, value);
                // One color is shared by three elements: the scan frame background, the info image
                // background and the loading indicator.
                ScanFrame.BackgroundColor = value;
                InfoImage.BackgroundColor = value;
                BarcodeActivityIndicator.Color = value;
            }
        }

        //ControlTemple View height 
        public static readonly BindableProperty ViewHeightProperty = BindableProperty.Create(propertyName: "ViewHeight", returnType: typeof(GridLength), declaringType: typeof(ControlsTemplate), defaultValue: (GridLength)60f, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ViewHeightPropertyChanged);
        /// <summary>
        /// Set ViewHeight
        /// </summary>
        static void ViewHeightPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ControlsTemplate).ViewHeight = (GridLength)newValue;
        }
        /// <summary>
        /// The default of 60 is a GridLength of 60 absolute units, built by the implicit conversion
        /// from a number.
        /// </summary>
        public GridLength ViewHeight
        {
            get { return (GridLength)GetValue(ViewHeightProperty); }
            set
            {
                SetValue(ViewHeightProperty, value);
                // Sets the height of the row that holds the hosted view.
                LayoutHeight.Height = value;
            }
        }

        public View View
        {
            get { return view; }
            set
            {
                // A null value would fail when the SizeChanged handler is attached below.
                view = value;
                // ContentLayout keeps the hosted view at index 0: the first assignment adds it,
                // and later assignments replace that child in place.
                if (ContentLayout.Children.Count == 0)
                {
                    ContentLayout.Children.Add(value);
                }
                else
                {
                    ContentLayout.Children[0] = value;
                }
                //Bind Event. While View size changed, raise ViewSizeChanged
                value.SizeChanged += this.SizeChanged;

            }
        }
        //The method to update View's width
        private void SizeChanged(object sender, EventArgs e)
        {
            var width = 0.0;
            var height = 0.0;
            // Compares exact runtime types, so only a plain StackLayout or Grid reports a size;
            // subclasses and other controls, such as an Entry, leave width and height at 0 and no
            // event is raised.
            if (sender.GetType() == typeof(StackLayout))
            {
                // This local shadows the View property; only the sender's measured size is read.
                var View = (StackLayout)sender;
                width = View.Width;
                height = View.Height;
            }
            else if (sender.GetType() == typeof(Grid))
            {
                var View = (Grid)sender;
                width = View.Width;
                height = View.Height;

            }

            // Skips sizes that are not yet positive, such as those reported before the first
            // layout pass, so listeners only get real dimensions, e.g. (320, 60) is forwarded and
            // (0, 0) is not.
            if (width > 0 && height > 0)
            {
                // The null-conditional call lets the size change pass without error when nothing
                // subscribes.
                ViewSizeChanged?.Invoke(width, height);

            }
        }
        //What View - Data type
        public static readonly BindableProperty DataTypeProperty = BindableProperty.Create(propertyName: "DataType", returnType: typeof(int), declaringType: typeof(ControlsTemplate), defaultValue: 1, defaultBindingMode: BindingMode.TwoWay, propertyChanged: DataTypetPropertyChanged);
        /// <summary>
        /// Set DataType
        /// </summary>
        static void DataTypetPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ControlsTemplate).DataType = (int)newValue;
        }
        /// <summary>
        /// Stored only; no element in this class reacts to the value, which defaults to 1.
        /// </summary>
        public int DataType
        {
            get { return (int)GetValue(DataTypeProperty); }
            set
            {
                SetValue(DataTypeProperty, value);
            }
        }

        //Barcode Is Loading?
        public static readonly BindableProperty BarcodeIsLoadingProperty = BindableProperty.Create(propertyName: "BarcodeIsLoading", returnType: typeof(bool), declaringType: typeof(ControlsTemplate), defaultValue: false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: BarcodeIsLoadingPropertyChanged);
        /// <summary>
        /// Set BarcodeIsLoading
        /// </summary>
        static void BarcodeIsLoadingPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ControlsTemplate).BarcodeIsLoading = (bool)newValue;
        }
        public bool BarcodeIsLoading
        {
            get { return (bool)GetValue(BarcodeIsLoadingProperty); }
            set
            {
                SetValue(BarcodeIsLoadingProperty, value);
                // While loading, the scan frame is hidden and the activity indicator shown;
                // setting false shows ScanFrame regardless of IsScanner, while the scanner column
                // width is still set only by IsScanner.
                ScanFrame.IsVisible = value == true ? false : true;
                BarcodeActivityIndicator.IsVisible = value;
            }
        }

        //Is this View Read Only
        public static readonly BindableProperty IsReadOnlyProperty = BindableProperty.Create(propertyName: "IsReadOnly", returnType: typeof(bool), declaringType: typeof(ControlsTemplate), defaultValue: false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: IsReadOnlyPropertyChanged);
        /// <summary>
        /// Set IsReadOnly
        /// </summary>
        static void IsReadOnlyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ControlsTemplate).IsReadOnly = (bool)newValue;
        }
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set
            {
                SetValue(IsReadOnlyProperty, value);
                // Making ContentLayout input-transparent stops touches reaching the hosted view,
                // so it cannot be edited while read-only; the stored value is not otherwise passed
                // to that view.
                ContentLayout.InputTransparent = value;
            }
        }
    }
}
