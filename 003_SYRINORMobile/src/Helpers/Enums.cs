namespace SYRINOR.Mobile.Helpers
{
    /// <summary>
    /// Field.ControlTypeId values under the names the form builder uses; the ids are those of
    /// SYRINOR.Core.Enums.ControlType.
    /// </summary>
    public enum DataTypeEnums
    {
        Text = 1,
        Number = 2,
        Date = 3,
        DropdownList = 4,
        Finder = 5,
        Boolean = 6,
        Image = 7,
        Link = 8,
        Time = 12,
        File = 13,
        MultiLine = 15,
        FormulaField = 16,
        RoutingHistory = 17,
        RoutingAttachments = 18,
        RoutingComments = 19,
        RoutingUrgency = 20,
        Signature = 21,
        LocationFinder = 23,
        LocationView = 24,
        SiteSelection = 25
    }

    /// <summary>
    /// Grid cell kinds by Field.ControlTypeId (ids of SYRINOR.Core.Enums.ControlType).
    /// </summary>
    public enum ControlTypeEnum
    {
        Checkbox = 6,
        Image = 7,
        DateTime = 11,
        AttachmentImage = 13,
        SignatureImage = 21
    }

    /// <summary>
    /// Field.DataTypeId values (ids of SYRINOR.Core.Enums.DataType). Unknown is a field with no
    /// data type; Money and Currency have no DataType id and take the one of Controls' SpinType.Price.
    /// </summary>
    public enum DataTypes
    {
        Unknown = 0,
        Int = 2,
        Numeric = 2,
        Decimal = 3,
        Double = 3,
        Money = 7,
        Currency = 7
    }

    /// <summary>
    /// FormColumn.ColumnTypeId values (ids of SYRINOR.Core.Enums.ColumnType): TextBox is the plain
    /// field list, Query the info column filled from its column parameter's query.
    /// </summary>
    public enum ColumnTypes
    {
        TextBox = 1,
        Query = 3
    }

    /// <summary>
    /// ColumnParameter.ColumnParameterTypeId values (ids of SYRINOR.Core.Enums.ColumnParameterType).
    /// </summary>
    public enum ColumnParameterTypeEnum
    {
        Selector = 3
    }

    /// <summary>
    /// Activity action type ids; Save carries the id of SYRINOR.Core.Enums.RoutingAction.Save.
    /// </summary>
    public enum EventActions
    {
        Save = 15
    }

    /// <summary>
    /// Form kinds cached under StaticValues.InboxRoutingModel; a new workflow has routing id 0.
    /// </summary>
    public enum FunctionTypes
    {
        NewWorkflow = 0
    }

    /// <summary>
    /// The routing save types listed at ValueHelper.GetRoutingSaveRequest.
    /// </summary>
    public enum RoutingType
    {
        SUBMITREVIEW = 5,
        BOUNCESTART = 10
    }
}
