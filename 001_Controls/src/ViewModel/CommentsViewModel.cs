namespace Controls.ViewModel
{
    /// <summary>
    /// View model for a comment box: the toggle options of MultiToggleViewModel write their
    /// Description into Value, which the comment editor shows and edits.
    /// </summary>
    public class CommentsViewModel : MultiToggleViewModel
    {
        // A value that selects no option (a typed comment) reaches the field as it is.
        public override void DisplayValue()
        {
            base.DisplayValue();
            if (this.ItemSource?.Find(x => x.Description == this.Value) == null && !int.TryParse(this.Value, out _))
            {
                this.DisplayUnmatchedValue();
            }
        }
    }
}
