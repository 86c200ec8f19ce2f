using SYRINOR.Core.Common;

namespace SYRINOR.Core.Models.Workflow
{
    /// <summary>
    /// Field of a form column: its control and data type, default value, the regexes that make it
    /// visible, read-only or required, and the finder, lookup, mapping, info and location parts
    /// that belong to it.
    /// </summary>
    public class Field : ModelAuditBase<long>
    {
        #region Table Properties
        public override long Id
        {
            get { return FieldId; }
            set { FieldId = value; }
        }
        public long FieldId { get; set; }
        public long FormColumnId { get; set; }
        public string FieldName { get; set; }
        public int ControlTypeId { get; set; }
        public int DataTypeId { get; set; }
        public string DefaultValue { get; set; }
        public string VisibleRegex { get; set; }
        public string ReadOnlyRegex { get; set; }
        public string RequiredRegex { get; set; }
        public bool IsMobile { get; set; }
        public bool IsScanner { get; set; }
        public long? ScannerFieldToUpdate { get; set; }
        public decimal? MinValue { get; set; }
        public decimal? MaxValue { get; set; }
        #endregion

        #region Navigation Properties
        public virtual Finder Finder { get; set; }
        public virtual FieldLookup FieldLookup { get; set; }
        public virtual FieldSelectorMapping FieldSelectorMapping { get; set; }
        public virtual InfoField InfoField { get; set; }
        public virtual LocationFinder LocationFinder { get; set; }
        #endregion
    }
}
