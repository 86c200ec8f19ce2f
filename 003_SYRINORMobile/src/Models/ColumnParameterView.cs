/*
 * Pairs a Xamarin.Forms Frame with its list of ColumnParameter entries and a validity flag. The
 * constructor stores both references as given, without copying them.
 */
using System.Collections.Generic;
using SYRINOR.Core.Models.Workflow;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Models
{
    public class ColumnParameterView
    {
        public ColumnParameterView(Frame column, List<ColumnParameter> columnParameters)
        {
            Column = column;
            ColumnParameters = columnParameters;
        }

        public Frame Column { get; set; }
        public List<ColumnParameter> ColumnParameters { get; set; }
        /// <summary>
        /// Starts false and changes only when assigned.
        /// </summary>
        public bool IsValid { get; set; }
    }
}
