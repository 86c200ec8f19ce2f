/*
 * Press is a tappable view built from a frame, a label and an image declared in its XAML. Each
 * bindable property's change callback casts the element to Press and assigns the matching CLR
 * property. That property's setter stores the value with SetValue and copies it onto the named
 * child elements. Command and CommandParameter share one tap recognizer on StackLayout: if it has
 * no recognizers, whichever of the two is set first creates one, and later sets update the
 * recognizer at index 0. InitializeComponent must run before any setter, because the setters use
 * Frame, label, Image and StackLayout.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Press : ContentView
    {
        /// <summary>
        /// The default is null, and binding is TwoWay. A change passes through the callback into
        /// the Command setter, which wires the command into the tap recognizer.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.CreateAttached("Command", typeof(ICommand), typeof(Press), null, BindingMode.TwoWay, propertyChanged: CommandPropertyChanged);

        /// <summary>
        /// The element must be a Press, or the cast throws. Calling the setter here runs SetValue
        /// again with the same value, which raises no further change, so the callback and setter do
        /// not loop.
        /// </summary>
        private static void CommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Press)bindable).Command = (ICommand)newValue;
        }

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.CreateAttached("CommandParameter", typeof(object), typeof(Press), null, BindingMode.TwoWay, propertyChanged: CommandParameterPropertyChanged);

        private static void CommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Press)bindable).CommandParameter = newValue;
        }

        /// <summary>
        /// The default is black. The Frame background changes only when the value changes or the
        /// CLR setter is called.
        /// </summary>
        public static readonly BindableProperty PressColorProperty = BindableProperty.CreateAttached("PressColor", typeof(Color), typeof(Press), Color.Black, BindingMode.TwoWay, propertyChanged: PressColorPropertyChanged);

        private static void PressColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Press)bindable).PressColor = (Color)newValue;
        }

        public static readonly BindableProperty TextColorProperty = BindableProperty.CreateAttached("TextColor", typeof(Color), typeof(Press), Color.White, BindingMode.TwoWay, propertyChanged: TextColorPropertyChanged);

        private static void TextColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Press)bindable).TextColor = (Color)newValue;
        }

        public static readonly BindableProperty TextProperty = BindableProperty.CreateAttached("Text", typeof(string), typeof(Press), string.Empty, BindingMode.TwoWay, propertyChanged: TextPropertyChanged);

        private static void TextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Press)bindable).Text = (string)newValue;
        }

        public static readonly BindableProperty HasShadowProperty = BindableProperty.CreateAttached("HasShadow", typeof(bool), typeof(Press), false, BindingMode.TwoWay, propertyChanged: HasShadowPropertyChanged);

        private static void HasShadowPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Press)bindable).HasShadow = (bool)newValue;
        }

        /// <summary>
        /// The default is written as (double)16 because the default value must match the property
        /// type, and a boxed int would not match double.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.CreateAttached("FontSize", typeof(double), typeof(Press), (double)16, BindingMode.TwoWay, propertyChanged: FontSizePropertyChanged);

        private static void FontSizePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((Press)bindable).FontSize = (double)newValue;
        }


        public Press()
        {
            // This creates the named children from the XAML, so it must run before any property
            // setter touches them.
            InitializeComponent();
        }
        public Color PressColor
        {
            get { return (Color)GetValue(PressColorProperty); }
            set
            {
                SetValue(PressColorProperty, value);
                // The frame's background is the visible press color.
                Frame.BackgroundColor = value;
            }
        }
        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set
            {
                SetValue(TextColorProperty, value);
                label.TextColor = value;
            }
        }
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set
            {
                SetValue(TextProperty, value);
                // When the value is null or empty, nothing is changed, and whatever the label or
                // image showed before stays. Any value containing ".jpg", ".png" or ".jpeg"
                // anywhere is treated as an image. For example, "icon.png" hides the label and
                // shows the image, while "Save" only sets the label text.
                if (!string.IsNullOrEmpty(value))
                    if (value.Contains(".jpg") || value.Contains(".png") || value.Contains(".jpeg"))
                    {
                        label.IsVisible = false;
                        Image.IsVisible = true;
                        // The string converts implicitly to an ImageSource.
                        Image.Source = value;
                    }
                    else
                    {
                        label.Text = value;
                    }
            }
        }
        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set
            {
                SetValue(CommandParameterProperty, value);
                // CommandParameter and Command share this single recognizer. Whichever setter runs
                // first creates it, and the other fills in its own field later.
                if (StackLayout.GestureRecognizers.Count == 0)
                {
                    TapGestureRecognizer gestureRecognizer = new TapGestureRecognizer
                    {
                        CommandParameter = value,
                        NumberOfTapsRequired = 1,
                    };
                    StackLayout.GestureRecognizers.Add(gestureRecognizer);
                }
                else
                {
                    ((TapGestureRecognizer)StackLayout.GestureRecognizers[0]).CommandParameter = value;
                }

            }
        }
        public bool HasShadow
        {
            get => (bool)GetValue(HasShadowProperty);
            set
            {
                SetValue(HasShadowProperty, value);
                Frame.HasShadow = value;
            }
        }
        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set
            {
                SetValue(FontSizeProperty, value);
                label.FontSize = value;
                // The image height follows the font size, so the default of 16 gives a
                // 16-unit-high image once this setter runs.
                Image.HeightRequest = value;
            }

        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set
            {
                SetValue(CommandProperty, value);
                // This is the same create-or-update logic as CommandParameter. The recognizer at
                // index 0 is cast to TapGestureRecognizer.
                if (StackLayout.GestureRecognizers.Count == 0)
                {
                    TapGestureRecognizer gestureRecognizer = new TapGestureRecognizer
                    {
                        Command = value,
                        NumberOfTapsRequired = 1,
                    };
                    StackLayout.GestureRecognizers.Add(gestureRecognizer);
                }
                else
                {
                    ((TapGestureRecognizer)StackLayout.GestureRecognizers[0]).Command = value;
                }

            }
        }
    }
}
