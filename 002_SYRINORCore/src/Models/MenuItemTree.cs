namespace SYRINOR.Core.Models
{
    /// <summary>
    /// Menu items of a security group arranged as a tree.
    /// </summary>
    public class MenuItemTree
    {
    }
}
