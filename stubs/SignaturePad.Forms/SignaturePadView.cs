// Stand-in for the SignaturePad.Forms package (not served here): a pad that keeps the strokes the host draws on it (AddStroke) and renders them to an image with SkiaSharp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SkiaSharp;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    public enum SignatureImageFormat { Png }

    public class SignaturePadView : View
    {
        public static readonly BindableProperty StrokeColorProperty =
            BindableProperty.Create(nameof(StrokeColor), typeof(Color), typeof(SignaturePadView), Color.Black);
        public static readonly BindableProperty StrokeWidthProperty =
            BindableProperty.Create(nameof(StrokeWidth), typeof(float), typeof(SignaturePadView), 2f);
        public static readonly BindableProperty CaptionTextProperty =
            BindableProperty.Create(nameof(CaptionText), typeof(string), typeof(SignaturePadView), null);
        public static readonly BindableProperty CaptionTextColorProperty =
            BindableProperty.Create(nameof(CaptionTextColor), typeof(Color), typeof(SignaturePadView), Color.Default);
        public static readonly BindableProperty SignatureLineColorProperty =
            BindableProperty.Create(nameof(SignatureLineColor), typeof(Color), typeof(SignaturePadView), Color.Default);
        public static readonly BindableProperty SignatureLineSpacingProperty =
            BindableProperty.Create(nameof(SignatureLineSpacing), typeof(double), typeof(SignaturePadView), 0.0);
        public static readonly BindableProperty ClearTextProperty =
            BindableProperty.Create(nameof(ClearText), typeof(string), typeof(SignaturePadView), null);
        public static readonly BindableProperty PromptTextProperty =
            BindableProperty.Create(nameof(PromptText), typeof(string), typeof(SignaturePadView), null);

        readonly List<Point[]> strokes = new List<Point[]>();

        public Color StrokeColor { get => (Color)GetValue(StrokeColorProperty); set => SetValue(StrokeColorProperty, value); }
        public float StrokeWidth { get => (float)GetValue(StrokeWidthProperty); set => SetValue(StrokeWidthProperty, value); }
        public string CaptionText { get => (string)GetValue(CaptionTextProperty); set => SetValue(CaptionTextProperty, value); }
        public Color CaptionTextColor { get => (Color)GetValue(CaptionTextColorProperty); set => SetValue(CaptionTextColorProperty, value); }
        public Color SignatureLineColor { get => (Color)GetValue(SignatureLineColorProperty); set => SetValue(SignatureLineColorProperty, value); }
        public double SignatureLineSpacing { get => (double)GetValue(SignatureLineSpacingProperty); set => SetValue(SignatureLineSpacingProperty, value); }
        public string ClearText { get => (string)GetValue(ClearTextProperty); set => SetValue(ClearTextProperty, value); }
        public string PromptText { get => (string)GetValue(PromptTextProperty); set => SetValue(PromptTextProperty, value); }

        // What a finger drawing one line on the pad does: the host calls it with the line's points.
        public void AddStroke(IEnumerable<Point> points)
        {
            var stroke = points.ToArray();
            if (stroke.Length > 0)
                strokes.Add(stroke);
        }

        public void Clear() => strokes.Clear();

        // Null for an empty pad. Uncropped, the image spans the pad from its origin.
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format, bool shouldCrop, bool keepAspectRatio)
        {
            if (strokes.Count == 0)
                return Task.FromResult<Stream>(null);

            var all = strokes.SelectMany(s => s).ToList();
            var pad = Math.Max(StrokeWidth, 1f);
            var left = shouldCrop ? (float)all.Min(p => p.X) - pad : 0f;
            var top = shouldCrop ? (float)all.Min(p => p.Y) - pad : 0f;
            var right = (float)all.Max(p => p.X) + pad;
            var bottom = (float)all.Max(p => p.Y) + pad;
            if (!shouldCrop)
            {
                right = Math.Max(right, (float)Math.Max(Width, WidthRequest));
                bottom = Math.Max(bottom, (float)Math.Max(Height, HeightRequest));
            }

            using (var surface = SKSurface.Create(new SKImageInfo((int)Math.Ceiling(right - left), (int)Math.Ceiling(bottom - top))))
            using (var paint = new SKPaint { Color = ToSk(StrokeColor), StrokeWidth = StrokeWidth, IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeCap = SKStrokeCap.Round, StrokeJoin = SKStrokeJoin.Round })
            {
                var canvas = surface.Canvas;
                canvas.Clear(BackgroundColor.IsDefault ? SKColors.Transparent : ToSk(BackgroundColor));
                canvas.Translate(-left, -top);
                foreach (var stroke in strokes)
                {
                    using (var path = new SKPath())
                    {
                        path.MoveTo((float)stroke[0].X, (float)stroke[0].Y);
                        foreach (var p in stroke.Skip(1))
                            path.LineTo((float)p.X, (float)p.Y);
                        if (stroke.Length == 1)
                            path.LineTo((float)stroke[0].X, (float)stroke[0].Y);
                        canvas.DrawPath(path, paint);
                    }
                }
                using (var image = surface.Snapshot())
                using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
                    return Task.FromResult<Stream>(new MemoryStream(data.ToArray()));
            }
        }

        static SKColor ToSk(Color c) => new SKColor((byte)(c.R * 255), (byte)(c.G * 255), (byte)(c.B * 255), (byte)(c.A * 255));
    }
}
