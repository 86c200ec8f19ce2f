/*
 * Two orientation values: Horizontal is zero and Vertical is one.
 */
namespace SYRINOR.Mobile.Enums
{
    public enum DeviceOrientation
    {
        Horizontal,
        Vertical
    }
}
