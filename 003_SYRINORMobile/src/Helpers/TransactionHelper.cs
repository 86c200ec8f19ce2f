/*
 * Prepares a transaction's form data for offline handling and turns away forms the mobile app
 * cannot show. ExtractTransactionAttachmentsIds walks the form layout (rows, then columns, then
 * fields) and uses it to index TransactionData, where each column id maps to a list of rows and
 * each row maps field ids to values. Image-bearing cells whose value is a negative integer id get
 * a prefixed replacement id. Each replacement is recorded against the old id in ImageIds before
 * the modified view model is serialised to JSON. CheckNestedGrid returns null for any form that
 * has a column with nested fields.
 */
using SYRINOR.Core.ViewModels;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Views;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Helpers
{
    public static class TransactionHelper
    {
        private static string _Class = "TransactionHelper";
        /// <summary>
        /// Returns the ImageExtraction in every case: failures are logged, and the JSON is still
        /// built from the data as changed so far. Example: a signature cell holding "-7" becomes
        /// "OfflineSignature--7" and ImageIds gains the pair ("OfflineSignature--7", "-7"), while a
        /// cell holding "15" is left as it is.
        /// </summary>
        public static ImageExtraction ExtractTransactionAttachmentsIds(TransactionViewModel transactionViewModel)
        {
            var imageExtraction = new ImageExtraction(transactionViewModel);
            try
            {
                // With no TransactionData nothing is rewritten, but ViewModelJson is still
                // produced below.
                if (transactionViewModel.TransactionData != null)
                {
                    foreach (var formRow in transactionViewModel.Form.FormRows)
                    {
                        foreach (var fc in formRow.FormColumns)
                        {
                            foreach (var field in fc.Fields)
                            {
                                // Cells are addressed by the column id and the field id as
                                // strings, so TransactionData keys must use the same decimal text;
                                // a column with no entry is skipped.
                                if (transactionViewModel.TransactionData.ContainsKey(fc.FormColumnId.ToString()))
                                {
                                    var count = transactionViewModel.TransactionData[fc.FormColumnId.ToString()].Count;
                                    // Every row index of the column is visited for every field in
                                    // it; rows that lack the field are skipped by the check below.
                                    for (int i = 0; i < count; i++)
                                    {
                                        // Used only to name the failing row, column, field and
                                        // index in the log messages.
                                        string debug = $"formRow{formRow.FormRowId}, formColumn{fc.FormColumnId}, field{field.FieldId}, for{i}";
                                        if (transactionViewModel.TransactionData[fc.FormColumnId.ToString()][i].ContainsKey(field.FieldId.ToString()))
                                        {
                                            // Control type 18 holds a list of ids, while the two
                                            // branches below each hold one value. A value that is
                                            // not an IEnumerable<object> becomes null through the
                                            // as-cast, so the foreach throws and the error is
                                            // logged.
                                            if (field.ControlTypeId == 18)
                                            {
                                                try
                                                {
                                                    var tempImages = new List<string>();
                                                    // The whole list is replaced: non-negative ids are
                                                    // kept as they are. A duplicate id makes ImageIds.Add
                                                    // throw, and that cell is then left as it was.
                                                    foreach (var image in transactionViewModel.TransactionData[fc.FormColumnId.ToString()][i][field.FieldId.ToString()] as IEnumerable<object>)
                                                    {
                                                        var id = image.ToString();
                                                        if (ParseAndCheck(id))
                                                        {
                                                            var newId = $"OfflineAttachment-{id}";
                                                            imageExtraction.ImageIds.Add(newId, id);
                                                            tempImages.Add(newId);
                                                        }
                                                        else
                                                        {
                                                            tempImages.Add(id);
                                                        }
                                                    }
                                                    // Written through
                                                    // imageExtraction.TransactionViewModel, the object
                                                    // serialised below, and only after the whole list
                                                    // has been read without error.
                                                    imageExtraction.TransactionViewModel.TransactionData[fc.FormColumnId.ToString()][i][field.FieldId.ToString()] = tempImages;
                                                }
                                                catch (Exception ex)
                                                {
                                                    App.Log(new LogModel(_Class, nameof(ExtractTransactionAttachmentsIds), debug + "\r\n" + ex.Message, transactionViewModel, false));
                                                }
                                            }
                                            else if (field.ControlTypeId == (int)ControlTypeEnum.SignatureImage)
                                            {
                                                try
                                                {
                                                    // Calling ToString on a null cell throws; the error
                                                    // is logged and the cell is left unchanged.
                                                    var id = transactionViewModel.TransactionData[fc.FormColumnId.ToString()][i][field.FieldId.ToString()].ToString();
                                                    if (ParseAndCheck(id))
                                                    {
                                                        var newId = $"OfflineSignature-{id}";
                                                        // Added before the cell is rewritten, so a duplicate
                                                        // id throws at Add and the cell keeps its old value.
                                                        imageExtraction.ImageIds.Add(newId, id);
                                                        imageExtraction.TransactionViewModel.TransactionData[fc.FormColumnId.ToString()][i][field.FieldId.ToString()] = newId;
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    App.Log(new LogModel(_Class, nameof(ExtractTransactionAttachmentsIds), debug + "\r\n" + ex.Message, transactionViewModel, false));
                                                }
                                            }
                                            else if (field.ControlTypeId == (int)ControlTypeEnum.AttachmentImage)
                                            {
                                                try
                                                {
                                                    var id = transactionViewModel.TransactionData[fc.FormColumnId.ToString()][i][field.FieldId.ToString()].ToString();
                                                    if (ParseAndCheck(id))
                                                    {
                                                        var imageId = $"OfflineFileId-{id}";
                                                        // Same handling as signatures but with the
                                                        // OfflineFileId- prefix. The ImageIds key is the new
                                                        // id and the value is the original, so the original
                                                        // can be looked up from the new one.
                                                        imageExtraction.ImageIds.Add(imageId, id);
                                                        imageExtraction.TransactionViewModel.TransactionData[fc.FormColumnId.ToString()][i][field.FieldId.ToString()] = imageId;
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    App.Log(new LogModel(_Class, nameof(ExtractTransactionAttachmentsIds), debug + "\r\n" + ex.Message, transactionViewModel, false));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                App.Log(new LogModel(_Class, nameof(ExtractTransactionAttachmentsIds), ex.Message, transactionViewModel, false));
            }
            // Serialised after all rewriting, so the JSON carries the prefixed ids rather than the
            // negative originals.
            imageExtraction.ViewModelJson = JsonConvert.SerializeObject(imageExtraction.TransactionViewModel);
            return imageExtraction;
        }

        /// <summary>
        /// True only for text that parses as an int and is below zero. "-3" gives true, while "0",
        /// "12", "abc" and "-99999999999" (outside the int range) give false.
        /// </summary>
        private static bool ParseAndCheck(string id)
        {
            int res = 0;
            try
            {

                if (int.TryParse(id, out res))
                {
                    if (res < 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                App.Log(new LogModel(_Class, nameof(ExtractTransactionAttachmentsIds), ex.Message, id, false));
            }
            return false;
        }

        /// <summary>
        /// Returns the same instance when no column has nested fields. At the first column that has
        /// them, it shows a toast and returns null, so callers must check for null before using the
        /// result.
        /// </summary>
        public static TransactionViewModel CheckNestedGrid(TransactionViewModel transactionViewModel)
        {
            foreach (var formRow in transactionViewModel.Form.FormRows)
            {
                foreach (var fc in formRow.FormColumns)
                {
                    if (fc.HasNestedFields)
                    {
                        VisualHelper.Toast("Nested grids are not supported on mobile", "syrinor_icon.png", false, 4);
                        return null;
                    }
                }
            }
            return transactionViewModel;
        }
    }
}
