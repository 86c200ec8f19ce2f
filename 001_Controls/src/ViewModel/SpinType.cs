namespace Controls.ViewModel
{
    /// <summary>
    /// Number kinds of the text box and spin edit, compared with a control's DataType: Int and
    /// Double carry the ids of DataType.Integer and DataType.Decimal. Price has no DataType id, so
    /// it takes one that no DataType uses.
    /// </summary>
    public enum SpinType
    {
        Int = 2,
        Double = 3,
        Price = 7,
    }
}
