// Stand-in for the Microcharts and Microcharts.Forms packages (not served here): charts that keep their entries and a chart view that draws nothing.
using System.Collections.Generic;
using SkiaSharp;
using Xamarin.Forms;

namespace Microcharts
{
    public class Entry
    {
        public Entry(float value) => Value = value;

        public float Value { get; }
        public SKColor Color { get; set; }
        public string Label { get; set; }
        public string ValueLabel { get; set; }
    }

    public abstract class Chart
    {
        public IEnumerable<Entry> Entries { get; set; }
    }

    public enum LineMode { Straight, Spline }

    public class LineChart : Chart
    {
        public LineMode LineMode { get; set; }
    }

    public class BarChart : Chart { }
}

namespace Microcharts.Forms
{
    public class ChartView : View
    {
        public static readonly BindableProperty ChartProperty =
            BindableProperty.Create(nameof(Chart), typeof(Chart), typeof(ChartView), null);

        public Chart Chart
        {
            get => (Chart)GetValue(ChartProperty);
            set => SetValue(ChartProperty, value);
        }
    }
}
