namespace SYRINOR.Mobile
{
    //Enum used when converting fields to forms, for the correct rendereing
    public enum FieldViewType
    {
        /// <summary>
        /// Starts at 1, so 0 is not a valid field type.
        /// </summary>
        Entry = 1,
        DatePicker,
        Editor,
        CheckBox,
        TimePicker,
        Picker,
        Image,
        Button,
        Frame,
        Column,
        Stepper,
        Finder,
        FileUpload,
        Signature,
        RoutingUrgency,
        RoutingComments,
        RoutingAttachment,
        RoutingHistory,
        LocationViewer
    }
}
