namespace Controls.ViewModel
{
    /// <summary>
    /// View model for a comment box: the toggle options of MultiToggleViewModel write their
    /// Description into Value, which the comment editor shows and edits.
    /// </summary>
    public class CommentsViewModel : MultiToggleViewModel
    {
    }
}
