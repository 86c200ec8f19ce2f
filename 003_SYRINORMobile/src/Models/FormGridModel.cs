/*
 * Reads grid settings from a form column. These are whether it is a selector grid and at which
 * parameter, and whether a scanner is shown and which field's position it updates.
 */
using System.Linq;
using SYRINOR.Core.Models.Workflow;

namespace SYRINOR.Mobile.Models
{
    public class FormGridModel
    {
        /// <summary>
        /// Column width defaults to 190 when no width is given.
        /// </summary>
        public FormGridModel(FormColumn formColumn, float columnWith = 190f)
        {
            this.ColumnWith = columnWith;
            int index = 0;
            if (formColumn.ColumnParameters.Any())
            {
                foreach (ColumnParameter cP in formColumn.ColumnParameters)
                {
                    // Only the first parameter with type id 3 counts. For example, types [1, 3, 3]
                    // give a SelectorGridIndex of 1.
                    if (cP.ColumnParameterTypeId == 3)
                    {
                        IsSelectorGrid = true;
                        SelectorGridIndex = index;
                        break;
                    }
                    index++;
                }
            }

            foreach (Field f in formColumn.Fields)
            {
                // Only the first scanner field is used. Its ScannerFieldToUpdate becomes
                // IncrementId as a string.
                if (f.IsScanner)
                {
                    IsScanVisible = true;
                    IncrementId = f.ScannerFieldToUpdate.ToString();
                    break;
                }
            }
            if (!string.IsNullOrEmpty(this.IncrementId))
            {
                index = 0;
                // Finds the position of that field in Fields. For example, field ids [10, 20, 30]
                // with IncrementId "30" give 2. If no id matches, IncrementIndex stays 0.
                foreach (Field f in formColumn.Fields)
                {
                    if (f.FieldId.ToString() == this.IncrementId)
                    {
                        this.IncrementIndex = index;
                        return;
                    }
                    index++;
                }
            }
        }
        public string IncrementId { get; set; }
        public int IncrementIndex { get; set; }
        public bool IsScanVisible { get; set; }
        public bool IsSelectorGrid { get; set; }
        public int SelectorGridIndex { get; set; }
        public float ColumnWith { get; set; }
    }
}
