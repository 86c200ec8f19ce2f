/*
 * Names three permission kinds: camera, read and write. Their implicit values run from zero.
 */
namespace Controls.Enums
{
    public enum Permissions
    {
        camera,
        read,
        write
    }
}
