// Stand-in for the Spillman.Xamarin.Forms.ColorPicker package (not served here): a picker view that draws nothing and sets the colour of the view model it is bound to.
using System.ComponentModel;
using Xamarin.Forms;

namespace Spillman.Xamarin.Forms.ColorPicker
{
    public class ColorPickerViewModel : INotifyPropertyChanged
    {
        Color color;

        public event PropertyChangedEventHandler PropertyChanged;

        public Color Color
        {
            get => color;
            set
            {
                color = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Color)));
            }
        }
    }

    public class ColorPickerView : View
    {
        // What a finger choosing a colour on the picker does: the host calls it.
        public void PickColor(Color color)
        {
            if (BindingContext is ColorPickerViewModel viewModel)
                viewModel.Color = color;
        }
    }
}
