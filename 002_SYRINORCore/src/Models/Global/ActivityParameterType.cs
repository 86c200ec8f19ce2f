/*
 * Describes one activity parameter type: the data and control type ids it uses, whether it is
 * required, a default value string, minimum and maximum lengths and an input pattern string. Id
 * reads and writes ActivityParameterTypeId.
 */
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Global
{
    public class ActivityParameterType : ModelBase<int>
    {
        public override int Id
        {
            get { return ActivityParameterTypeId; }
            set { ActivityParameterTypeId = value; }
        }

        public int ActivityParameterTypeId { get; set; }
        public string ActivityParameterTypeName { get; set; }
        public int DataTypeId { get; set; }
        public int ControlTypeId { get; set; }
        public bool IsRequired { get; set; }
        public string DefaultValue { get; set; }
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public string InputRegex { get; set; }
    }
}
