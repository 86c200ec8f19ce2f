/*
 * Numeric codes for field data types, which the controls store and compare as int values.
 */
namespace Controls.Enums
{
    public enum DataType
    {
        Text = 1,
        Integer = 2,
        Decimal = 3,
        DateTime = 4,
        YesNo = 5,
        Long = 6,
    }
}
