/*
 * Gives one field a named selector mapping through FieldId. FieldSelectorMappingName labels the
 * mapping, and FieldSelectorMappingId also serves as the base Id.
 */
using System.ComponentModel.DataAnnotations.Schema;
using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    public class FieldSelectorMapping : ModelBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return FieldSelectorMappingId; }
            set { FieldSelectorMappingId = value; }
        }
        public long FieldSelectorMappingId { get; set; }
        public string FieldSelectorMappingName { get; set; }
        public long FieldId { get; set; }
        #endregion
    }
}
