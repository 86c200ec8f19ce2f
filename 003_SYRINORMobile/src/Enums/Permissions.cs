/*
 * Lower-case permission names camera, read and write, valued zero through two.
 */
namespace SYRINOR.Mobile.Enums
{
    public enum Permissions
    {
        camera,
        read,
        write
    }
}
