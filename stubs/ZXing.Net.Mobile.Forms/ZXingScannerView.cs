// Stand-in for the ZXing.Net.Mobile.Forms package (not served here): a scanner view with no camera; the host hands it an image file, which ZXing.Net decodes.
using SkiaSharp;
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerView : View
    {
        public delegate void ScanResultDelegate(Result result);

        public static readonly BindableProperty IsScanningProperty =
            BindableProperty.Create(nameof(IsScanning), typeof(bool), typeof(ZXingScannerView), false);

        public event ScanResultDelegate OnScanResult;

        public bool IsScanning
        {
            get => (bool)GetValue(IsScanningProperty);
            set => SetValue(IsScanningProperty, value);
        }

        public bool IsTorchOn { get; private set; }

        public void ToggleTorch() => IsTorchOn = !IsTorchOn;

        // What the camera sees, here an image file: while scanning, a barcode found in it is
        // raised through OnScanResult and returned; null when none is found or not scanning.
        public Result ScanImage(string imagePath)
        {
            if (!IsScanning)
                return null;
            Result result;
            using (var decoded = SKBitmap.Decode(imagePath))
            {
                if (decoded == null)
                    return null;
                using (var bitmap = decoded.Copy(SKColorType.Bgra8888))
                {
                    var source = new RGBLuminanceSource(bitmap.Bytes, bitmap.Width, bitmap.Height, RGBLuminanceSource.BitmapFormat.BGRA32);
                    result = new BarcodeReaderGeneric { Options = { TryHarder = true } }.Decode(source);
                }
            }
            if (result != null)
                OnScanResult?.Invoke(result);
            return result;
        }
    }
}
