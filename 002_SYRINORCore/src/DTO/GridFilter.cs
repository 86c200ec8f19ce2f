/*
 * One column filter for a grid: the value as an object, its data type and filter type, an optional
 * date range and an operator string.
 */
using SYRINOR.Core.Enums;
using System;
 
namespace SYRINOR.Core.DTO
{
    public class GridFilter
    {
        public string ColumnName { get; set; }
        public object Filter { get; set; }
        public DataType DataType { get; set; }
        public FilterType FilterType { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public string Operator { get; set; }
    }
}
