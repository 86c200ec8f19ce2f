/*
 * Barcode scanner kinds, numbered from zero in the declared order.
 */
namespace SYRINOR.Mobile.Enums
{
    public enum BarcodeScannerType
    {
        Field,
        Finder,
        GridView,
        UrlSettings
    }
}
