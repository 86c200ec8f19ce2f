/*
 * Copies values between a form's live state and the dictionaries sent to the server, and formats
 * numbers, dates and labels. The Field* readers pull one cell from row 0 of a column in a
 * TransactionViewModel's TransactionData, keyed by the field's FormColumnId and then its FieldId,
 * and fall back to a default when anything is missing. GenerateTransactionData and
 * GenerateRoutingData walk every column and overwrite each field known to FormLogic.ObjectsInForm
 * with its current value, converted by control and data type. They also rebuild grid columns from
 * each MFGrid's own rows, with an empty validation list per field. GetRoutingSaveRequest first
 * resolves a role through GetRoleId, which may ask the user to pick one and writes it into
 * FormLogic.GlobalParameters, and then wraps device details and the routing's transaction data
 * into a request. Many methods catch and log their own exceptions and return a default instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Global;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Views.MFGrid;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Application = Xamarin.Forms.Application;
using Device = SYRINOR.Core.Models.Device;
using DeviceType = SYRINOR.Core.Models.Global.DeviceType;
using Tenant = SYRINOR.Mobile.Models.Tenant;
using TransactionViewModel = SYRINOR.Core.ViewModels.TransactionViewModel;

namespace SYRINOR.Mobile.Helpers
{
    /// <summary>
    /// Holds no fields of its own; state comes in through arguments, App services, StaticValues,
    /// DependencyService, Geolocation and PopupHelper.
    /// </summary>
    public static class ValueHelper
    {
        /// <summary>
        /// Reads the cell at TransactionData[FormColumnId][0][FieldId] as text. With numeric set, a
        /// missing cell yields "0" instead of an empty string, and every '.' becomes ',', so a
        /// stored 12.5 comes back as "12,5". Quotes of both kinds are then stripped, and any value
        /// containing "{|" is blanked.
        /// </summary>
        public static string FieldString(TransactionViewModel transactionSaveData, Field field, bool numeric = false)
        {
            var value = string.Empty;
            try
            {
                if (numeric)
                {
                    // Default for numeric fields, kept when the lookup below throws.
                    value = "0";
                }
               
                try
                {
                    // Only row 0 of the column is read. A missing column key, an empty row list, a
                    // missing field key or a null value throws here, the catch logs it, and value
                    // keeps its default.
                    value = transactionSaveData.TransactionData[field.FormColumnId.ToString()][0][field.FieldId.ToString()].ToString();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }


                //Fix separator
                if (numeric)
                {
                    value = value.Replace(".", ",");
                }

                // Quote removal runs in both modes, so a stored value with an apostrophe loses it.
                value = value.Replace("'", string.Empty);
                value = value.Replace("\"", string.Empty);

                // The same "{|" rule PurifyDefaultString applies: such a value is discarded
                // entirely, not just cleaned.
                if (value.Contains("{|"))
                {
                    value = string.Empty;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }


            return value;
        }

        /// <summary>
        /// Reads the same row-0 cell as a date. A string of digits is taken as milliseconds since
        /// the Unix epoch, so "1000" becomes one second past the epoch in UTC before conversion to
        /// local time. Any other text goes through DateTime.Parse with the current culture. If the
        /// lookup or parse throws, the epoch itself is returned, still with UTC kind and not
        /// converted.
        /// </summary>
        public static DateTime FieldDate(TransactionViewModel transactionSaveData, Field field)
        {
            var dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            try
            {
                var timestampInSeconds = 0L;
                var fieldStringValue = transactionSaveData.TransactionData[field.FormColumnId.ToString()][0][field.FieldId.ToString()].ToString();


                //Milliseconds
                if (long.TryParse(fieldStringValue, out timestampInSeconds))
                {
                    var time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                    time = time.AddMilliseconds(timestampInSeconds);
                    time = time.ToLocalTime();
                    return time;
                }


                //String DateTime
                dateTime = DateTime.Parse(fieldStringValue).ToLocalTime();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return dateTime;
        }

        /// <summary>
        /// Reads the row-0 cell with a direct cast to bool. When the cell is missing, null, or
        /// holds something the cast cannot convert, the exception is logged and false is returned,
        /// so false also stands for no value.
        /// </summary>
        public static bool FieldBool(TransactionViewModel transactionSaveData, Field field)
        {
            var value = false;
            try
            {
                value = (bool)transactionSaveData.TransactionData[field.FormColumnId.ToString()][0][field.FieldId.ToString()];
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return value;
        }

        /// <summary>
        /// Parses the row-0 cell with DateTime.TryParse in the current culture and keeps only the
        /// hours, minutes and seconds of the result, so "14:30" gives 14:30:00 and any date part or
        /// fraction of a second is dropped. Unparsable text or a failed lookup returns a zero
        /// TimeSpan.
        /// </summary>
        public static TimeSpan FieldTime(TransactionViewModel transactionSaveData, Field field)
        {
            try
            {
                var fieldStringValue = transactionSaveData.TransactionData[field.FormColumnId.ToString()][0][field.FieldId.ToString()].ToString();
                var date = new DateTime();
                if (DateTime.TryParse(fieldStringValue, out date))
                {
                    return new TimeSpan(date.Hour, date.Minute, date.Second);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return new TimeSpan();
        }

        /// <summary>
        /// Builds the save payload. The JSON string is deserialized into a TransactionSaveData,
        /// whose TransactionData is overwritten in place and returned. Columns and row counts come
        /// from the view model, but values come from formLogic.ObjectsInForm and the grids. The
        /// JSON must therefore already hold each non-grid column with enough rows, or the writes
        /// throw and are logged per field. Grid columns are replaced wholesale.
        /// </summary>
        public static Dictionary<string, List<Dictionary<string, object>>> GenerateTransactionData(FormLogic formLogic, TransactionViewModel transactionViewModel, string transactionSaveDataString)
        {
            // Sits outside the try, so a null string makes the deserializer throw to the caller.
            var transactionSaveData = JsonConvert.DeserializeObject<TransactionSaveData>(transactionSaveDataString);
            try
            {
                // Iterates the view model's columns, so a column present only in the JSON is
                // returned exactly as deserialized.
                foreach (var formColumn in transactionViewModel.TransactionData.Keys)
                {
                    try
                    {
                        // A grid column is rebuilt from its grid even when it held no rows yet.
                        for (var i = 0; i < Math.Max(transactionViewModel.TransactionData[formColumn].Count, formLogic.MFGrids.ContainsKey(int.Parse(formColumn)) ? 1 : 0); i++)
                        {
                            try
                            {
                                // formColumn keys must be numeric. A non-numeric key throws in the loop
                                // condition above and is logged, and the whole column is skipped.
                                if (formLogic.MFGrids.ContainsKey(int.Parse(formColumn)))
                                {
                                    var validations = new List<Dictionary<string, object>>();
                                    var dictionaryList = new List<Dictionary<string, object>>();
                                    // The grid's own row list is the source, not the view model's
                                    // rows, so every pass of the outer loop rebuilds this column
                                    // the same way and the last assignment wins.
                                    var mfGridLogic = formLogic.MFGrids[int.Parse(formColumn)].GetLogic();
                                    for (var j = 0; j < mfGridLogic.TransactionData.Count; j++)
                                    {
                                        dictionaryList.Add(new Dictionary<string, object>());
                                        validations = new List<Dictionary<string, object>>();
                                        foreach (var mgridKey in mfGridLogic.TransactionData[j].Keys)
                                        {
                                            try
                                            {
                                                // The grid's "Id" value is copied under "rowId" here
                                                // and again under "Id" by the non-numeric branch
                                                // below.
                                                if (mgridKey == "Id")
                                                {
                                                    var value = mfGridLogic.TransactionData[j][mgridKey];
                                                    dictionaryList[j].Add("rowId", value);

                                                }

                                                var grids = formLogic.MFGrids[int.Parse(formColumn)].GetLogic().GridHeadings;
                                                var mgridKeyInt = 0;
                                                // Numeric keys are grid column headings. A heading
                                                // whose control type is 7 is sent as null, and every
                                                // other key passes its grid value through unchanged.
                                                if (int.TryParse(mgridKey, out mgridKeyInt))
                                                {
                                                    if (grids.ContainsKey(mgridKeyInt))
                                                    {
                                                        if (grids[mgridKeyInt].ControlTypeId == 7)
                                                        {
                                                            dictionaryList[j].Add(mgridKey, null);
                                                        }
                                                        else
                                                        {
                                                            dictionaryList[j].Add(mgridKey, mfGridLogic.TransactionData[j][mgridKey]);

                                                        }
                                                    }
                                                    else
                                                    {
                                                        dictionaryList[j].Add(mgridKey, mfGridLogic.TransactionData[j][mgridKey]);

                                                    }

                                                }
                                                else
                                                {
                                                    dictionaryList[j].Add(mgridKey, mfGridLogic.TransactionData[j][mgridKey]);

                                                }


                                                //Validations
                                                var validation = new Dictionary<string, object>();
                                                // Every key except "Id" gets an entry with an empty
                                                // validations list. A row with keys "Id", "11" and
                                                // "12" ends up with rowId, Id, 11, 12 and two
                                                // validation entries.
                                                validation.Add("field", mgridKey);
                                                validation.Add("validations", new List<object>());
                                                if (mgridKey != "Id")
                                                {
                                                    validations.Add(validation);
                                                }



                                            }
                                            catch (Exception e)
                                            {
                                                Console.WriteLine(e.Message);
                                            }

                                        }

                                        // Add throws if the grid row already had a
                                        // "ValidationList" key. The exception reaches the catch
                                        // around this pass, and the column keeps its JSON value
                                        // for that pass.
                                        dictionaryList[j].Add("ValidationList", validations);
                                    }
                                    transactionSaveData.TransactionData[formColumn] = dictionaryList;


                                }
                                else
                                {
                                    // Non-grid column: each field key of row i in the view model
                                    // is looked up in ObjectsInForm. Non-numeric keys throw in
                                    // int.Parse and are logged with column and field. Keys not on
                                    // the form keep the JSON value.
                                    foreach (var field in transactionViewModel.TransactionData[formColumn][i].Keys)
                                    {
                                        try
                                        {
                                            int fieldId = int.Parse(field);
                                            if (formLogic.ObjectsInForm.ContainsKey(fieldId))
                                            {
                                                // Fields with control type 18 or 17 are not written
                                                // and keep whatever the JSON already held.
                                                if (formLogic.ObjectsInForm[fieldId].Field.ControlTypeId != 18 && formLogic.ObjectsInForm[fieldId].Field.ControlTypeId != 17)

                                                {
                                                    // Data type 3 is checked before control type 25, so
                                                    // a field with both is sent as a decimal;
                                                    // StringToDecimal turns "12,5" into 12.5m.
                                                    if (formLogic.ObjectsInForm[fieldId].Field.DataTypeId == 3)
                                                    {
                                                        var stringValue = formLogic.ObjectsInForm[fieldId].StringValue;
                                                        transactionSaveData.TransactionData[formColumn][i][field] = StringToDecimal(stringValue);

                                                    }
                                                    else if (formLogic.ObjectsInForm[fieldId].Field.ControlTypeId == 25)
                                                    {
                                                        // Multi-select (type 25) is sent as a list of ints;
                                                        // an empty selection is an empty list. Any
                                                        // non-numeric item throws, and the field is logged
                                                        // and left unchanged.
                                                        var tempValues = formLogic.ObjectsInForm[fieldId].StringValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                                        List<int> multiSelectListValue = new List<int>();
                                                        foreach (var temp in tempValues)
                                                        {
                                                            multiSelectListValue.Add(int.Parse(temp));
                                                        }
                                                        transactionSaveData.TransactionData[formColumn][i][field] = multiSelectListValue;
                                                    }
                                                    else
                                                    {

                                                        var stringValue = formLogic.ObjectsInForm[fieldId].StringValue;
                                                        transactionSaveData.TransactionData[formColumn][i][field] = stringValue;
                                                    }
                                                }
                                            }

                                        }
                                        catch (Exception e)
                                        {
                                            Console.WriteLine(e.Message + " " + formColumn + field);
                                        }

                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e.Message);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }

                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }



            return transactionSaveData.TransactionData;
        }

        /// <summary>
        /// Builds the transaction data for a routing request from formLogic.RoutingViewModel.
        /// Non-grid fields take their current ObjectsInForm value, converted by control and data
        /// type, and images that exist only locally are uploaded first. The control type 18 field
        /// becomes a list of ids, and each grid column is rebuilt from its grid rows. Failures are
        /// logged through App.Log together with the item being processed, and whatever was built so
        /// far is returned.
        /// </summary>
        public static async Task<Dictionary<string, List<Dictionary<string, object>>>> GenerateRoutingData(FormLogic formLogic)
        {
            // The JSON round trip yields a separate dictionary. The writes below change that copy,
            // while the loop reads keys from the view model's own TransactionData.
            var transactionDataString = JsonConvert.SerializeObject(formLogic.RoutingViewModel.TransactionViewModel.TransactionData);
            var transactionData = JsonConvert.DeserializeObject<Dictionary<string, List<Dictionary<string, object>>>>(transactionDataString);
            try
            {

                var dictionaryList = new List<Dictionary<string, object>>();
                List<string> gridIds = new List<string>();
                string uploadColumnId = string.Empty;
                int uploadFieldId = -1;
                // Non-numeric keys stay in the copy untouched. Numeric keys that name a grid are
                // only noted here and are rebuilt after all plain columns.
                foreach (var keyPair in formLogic.RoutingViewModel.TransactionViewModel.TransactionData)
                {
                    var columnId = -1;
                    if (int.TryParse(keyPair.Key, out columnId))
                    {
                        if (!formLogic.MFGrids.ContainsKey(columnId))
                        {
                            try
                            {
                                for (var i = 0; i < keyPair.Value.Count; i++)
                                {
                                    try
                                    {
                                        foreach (var fieldkeyPair in keyPair.Value[i])
                                        {
                                            try
                                            {
                                                int fieldId = -1;
                                                if (int.TryParse(fieldkeyPair.Key, out fieldId))
                                                {
                                                    if (formLogic.ObjectsInForm.ContainsKey(fieldId))
                                                    {
                                                        // Control type 18 is not written in this pass. Its
                                                        // column and field are remembered and handled after
                                                        // the loop, and with several such fields only the
                                                        // last one seen is kept.
                                                        if (formLogic.ObjectsInForm[fieldId].Field.ControlTypeId == 18)
                                                        {
                                                            uploadColumnId = keyPair.Key;
                                                            uploadFieldId = fieldId;
                                                            continue;
                                                        }
                                                        
                                                        // Control type 17 keeps the copied value.
                                                        if (formLogic.ObjectsInForm[fieldId].Field.ControlTypeId == 17)
                                                        {
                                                            continue;
                                                        }

                                                        // Checks run in this order: control type 20 and the
                                                        // image types win over data type 3, and data type 3
                                                        // wins over control type 25.
                                                        if (formLogic.ObjectsInForm[fieldId].Field.ControlTypeId == 20)
                                                        {
                                                            // The displayed urgency name is mapped back to its
                                                            // id. When no name matches, the copied value is left
                                                            // as it was.
                                                            var urgency = formLogic.RoutingViewModel.UrgencyList.ToList().Find(x => x.UrgencyName == formLogic.ObjectsInForm[fieldId].StringValue);

                                                            if (urgency != null)
                                                            {
                                                                transactionData[keyPair.Key][i][fieldkeyPair.Key] = urgency.UrgencyId;
                                                            }
                                                        }

                                                        else if (formLogic.ObjectsInForm[fieldId].Field.ControlTypeId == (int)ControlTypeEnum.SignatureImage || formLogic.ObjectsInForm[fieldId].Field.ControlTypeId == (int)ControlTypeEnum.AttachmentImage)
                                                        {
                                                            // Awaited per field, so a local image is uploaded
                                                            // before the next field is processed. Anything
                                                            // CheckFileStoreId cannot resolve becomes an empty
                                                            // string.
                                                            transactionData[keyPair.Key][i][fieldkeyPair.Key] = await CheckFileStoreId(formLogic.ObjectsInForm[fieldId].StringValue);
                                                        }
                                                        else if(formLogic.ObjectsInForm[fieldId].Field.DataTypeId ==3)
                                                        {
                                                            var stringValue = formLogic.ObjectsInForm[fieldId].StringValue;
                                                            transactionData[keyPair.Key][i][fieldkeyPair.Key] = StringToDecimal(stringValue);
                                                        }
                                                        else if(formLogic.ObjectsInForm[fieldId].Field.ControlTypeId == 25)
                                                        {
                                                            // Same conversion as in GenerateTransactionData:
                                                            // "3,7," gives [3, 7]. A non-numeric item throws,
                                                            // and this field is logged and left as copied.
                                                            var tempValues = formLogic.ObjectsInForm[fieldId].StringValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                                            List<int> multiSelectListValue = new List<int>();
                                                            foreach (var temp in tempValues)
                                                            {
                                                                multiSelectListValue.Add(int.Parse(temp));
                                                            }
                                                            transactionData[keyPair.Key][i][fieldkeyPair.Key] = multiSelectListValue;
                                                        }
                                                        else
                                                        {
                                                            if (formLogic.ObjectsInForm[fieldId].Field.ControlTypeId == 12)
                                                            {
                                                                var stringValue = formLogic.ObjectsInForm[fieldId].StringValue;
                                                                transactionData[keyPair.Key][i][fieldkeyPair.Key] = stringValue;

                                                            }
                                                            else
                                                            {
                                                                var stringValue = formLogic.ObjectsInForm[fieldId].StringValue;
                                                                transactionData[keyPair.Key][i][fieldkeyPair.Key] = stringValue;

                                                            }

                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                App.Log(new LogModel(nameof(ValueHelper), nameof(GenerateRoutingData), e.Message, fieldkeyPair));
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        App.Log(new LogModel(nameof(ValueHelper), nameof(GenerateRoutingData), e.Message, keyPair.Value[i]));
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                App.Log(new LogModel(nameof(ValueHelper), nameof(GenerateRoutingData), e.Message, keyPair));
                            }

                        }
                        else
                        {
                            gridIds.Add(keyPair.Key);
                        }
                    }
                }
                try
                {
                    // Only row 0 of the remembered column is written. Exactly "[]" becomes null;
                    // anything else is split on commas into a string array, so "5,9" gives ["5",
                    // "9"] and an empty string gives [""].
                    if (!string.IsNullOrEmpty(uploadColumnId) && uploadFieldId != -1)
                    {
                        var stringValue = formLogic.ObjectsInForm[uploadFieldId].StringValue;
                        if (stringValue == "[]")
                        {
                            transactionData[uploadColumnId][0][uploadFieldId.ToString()] = null;
                        }
                        else
                        {
                            transactionData[uploadColumnId][0][uploadFieldId.ToString()] = stringValue.Split(',');

                        }

                    }

                }
                catch (Exception e)
                {
                    App.Log(new LogModel(nameof(ValueHelper), nameof(GenerateRoutingData), e.Message, transactionData));

                }
                if (gridIds.Count > 0)
                {
                    try
                    {
                        // One try covers every grid, so an exception in one grid stops the
                        // remaining grids, which keep their copied values.
                        foreach (var gridKeyPair in gridIds)
                        {
                            var columnId = int.Parse(gridKeyPair);
                            var validations = new List<Dictionary<string, object>>();
                            dictionaryList = new List<Dictionary<string, object>>();
                            var mfGridLogic = formLogic.MFGrids[columnId].GetLogic();
                            for (var j = 0; j < mfGridLogic.TransactionData.Count; j++)
                            {
                                dictionaryList.Add(new Dictionary<string, object>());
                                validations = new List<Dictionary<string, object>>();
                                foreach (var fieldkeyPair in mfGridLogic.TransactionData[j].Keys)
                                {
                                    // Unlike GenerateTransactionData, repeated keys are skipped
                                    // through ContainsKey instead of throwing, and heading control
                                    // types are not consulted, so no value is nulled. A row with
                                    // no keys gets no ValidationList.
                                    if (fieldkeyPair == "Id" && !dictionaryList[j].ContainsKey("rowId"))
                                    {
                                        dictionaryList[j].Add("rowId", mfGridLogic.TransactionData[j][fieldkeyPair]);
                                    }

                                    if (!dictionaryList[j].ContainsKey(fieldkeyPair))
                                    {
                                        dictionaryList[j].Add(fieldkeyPair, mfGridLogic.TransactionData[j][fieldkeyPair]);

                                        var validation = new Dictionary<string, object>();
                                        validation.Add("field", fieldkeyPair);
                                        validation.Add("validations", new List<object>());
                                        if (fieldkeyPair != "Id")
                                        {
                                            validations.Add(validation);

                                        }
                                    }
                                    
                                }
                                if (dictionaryList[j].Count > 0)
                                    dictionaryList[j].Add("ValidationList", validations);


                            }
                            transactionData[gridKeyPair] = dictionaryList;
                        }
                    }
                    catch (Exception e)
                    {
                        App.Log(new LogModel(nameof(ValueHelper), nameof(GenerateRoutingData), e.Message, null));


                    }



                }
            }
            catch (Exception e)
            {
                App.Log(new LogModel(nameof(ValueHelper), nameof(GenerateRoutingData), e.Message, null));

            }
            return transactionData;
        }

        /// <summary>
        /// Get Routing Save Request
        /// </summary>
        /// <param name="formLogic"></param>
        /// <param name="type">
        /// SUBMIT = 1
        /// SAVEDRAFT = 2
        /// RELEASELOCK = 3
        /// SETREMINDER = 4
        /// SUBMITREVIEW = 5
        /// LOCK = 6
        /// UPDATEPRIORITY = 7
        /// TRANSFER = 8
        /// REVISE = 9
        /// BOUNCESTART = 10
        /// </param>
        /// <returns></returns>
        public static async Task<RoutingSaveRequest<TransactionViewModel>> GetRoutingSaveRequest(FormLogic formLogic, int type)
        {
            // The role is resolved first because that step may show a picker and update
            // GlobalParameters. A role of 0 or below returns null instead of a request, so callers
            // must check for null. The type argument goes to GetRoleId and is sent as
            // RoutingActionId.
            var routingSaveRequest = new RoutingSaveRequest<TransactionViewModel>();
            var roleId = await GetRoleId(formLogic, type);
            if (roleId > 0)
            {
                // Device details are fetched only once a role is known and are sent together with
                // StaticValues.DeviceId.
                var deviceInfo = await DependencyService.Get<IDeviceInfo>().GetDeviceInfo();

                var device = new Device
                {
                    Id = StaticValues.DeviceId,
                    DeviceName = deviceInfo.DeviceName,
                    Browser = "App",
                    DeviceTypeId = deviceInfo.DeviceTypeId,
                    FriendlyName = deviceInfo.FriendlyName,
                    Os = deviceInfo.OperatingSystem,
                    DeviceType = new DeviceType()
                    {
                        DeviceTypeId = deviceInfo.DeviceTypeId,
                        DeviceTypeName = deviceInfo.DeviceType
                    },
                    DeviceToken = deviceInfo.DeviceToken,
                    Lat = deviceInfo.Latatude,
                    Lng = deviceInfo.Longitude,
                };

                // A RoutingId of 0 starts a new routing, so RoutingId and TransactionId are sent
                // as 0; otherwise both come from the existing routing. Every other field is set
                // the same way in both branches.
                if (formLogic.RoutingViewModel.Routing.RoutingId == 0)
                {

                    routingSaveRequest.ActivityId = 0;
                    routingSaveRequest.DeviceId = StaticValues.DeviceId;
                    routingSaveRequest.IsAdmin = false;
                    routingSaveRequest.IsTemplate = false;
                    routingSaveRequest.TemplateName = string.Empty;
                    routingSaveRequest.AdhocUserId = 0;
                    routingSaveRequest.ProcessId = formLogic.RoutingViewModel.Routing.ProcessId;
                    routingSaveRequest.RoleId = roleId;
                    routingSaveRequest.RoutingActionId = type;
                    routingSaveRequest.RoutingId = 0;
                    routingSaveRequest.TransactionId = 0;
                    routingSaveRequest.TransactionData = new TransactionViewModel
                    {
                        TransactionData = formLogic.RoutingViewModel.TransactionViewModel.TransactionData
                    };
                    routingSaveRequest.Device = device;
                }
                else
                {
                    routingSaveRequest.ActivityId = 0;
                    routingSaveRequest.DeviceId = StaticValues.DeviceId;
                    routingSaveRequest.IsAdmin = false;
                    routingSaveRequest.IsTemplate = false;
                    routingSaveRequest.TemplateName = string.Empty;
                    routingSaveRequest.AdhocUserId = 0;
                    routingSaveRequest.ProcessId = formLogic.RoutingViewModel.Routing.ProcessId;
                    routingSaveRequest.RoleId = roleId;
                    routingSaveRequest.RoutingActionId = type;
                    routingSaveRequest.RoutingId = formLogic.RoutingViewModel.Routing.RoutingId;
                    routingSaveRequest.TransactionId = formLogic.RoutingViewModel.Routing.TransactionId;
                    routingSaveRequest.TransactionData = new TransactionViewModel
                    {
                        TransactionData = formLogic.RoutingViewModel.TransactionViewModel.TransactionData

                    };
                    routingSaveRequest.Device = device;
                }
                
            }
            else
            {
                routingSaveRequest = null;
            }

            return routingSaveRequest;

        }

        /// <summary>
        /// Returns formLogic.RoleId when it is already positive. Otherwise it works a role out
        /// without storing it back, so a later call repeats the search and may show the picker
        /// again. The review path prefers the originator role, bounce-start always uses it, and
        /// other types use the user's cached roles that also appear in RoleList. Without a
        /// RoutingViewModel the result is -1, and after a logged exception it is whatever roleId
        /// held at that point.
        /// </summary>
        public static async Task<int> GetRoleId(FormLogic formLogic, int type = 1)
        {
            if (formLogic.RoleId <= 0)
            {
                var roleId = -1;
                var cacheService = App.GetService<ICacheService>();
                try
                {
                    if (formLogic.RoutingViewModel != null)
                    {
                        if (type == (int)RoutingType.SUBMITREVIEW)
                        {
                            try
                            {
                                // Review path: collects the user's cached role ids in cache order.
                                var userRoles = new List<int>();
                                foreach (var userRole in cacheService.CacheData.User.UserRoleList)
                                {
                                    userRoles.Add(userRole.RoleId);
                                }

                                var roles = formLogic.RoutingViewModel.RoleList.ToList();
                                var allRole = new List<Role>();
                                foreach (var userRoleId in userRoles)
                                {
                                    var matchingRole = roles.Find(x => x.RoleId == userRoleId);
                                    if (matchingRole != null)
                                    {
                                        allRole.Add(matchingRole);
                                    }
                                }

                                
                                // If at least one of the user's roles is on the routing, a user
                                // listed in UserList acts with the originator role. Otherwise the
                                // first cached role id is used, even when that particular role is
                                // not on the routing.
                                if (allRole.Count > 0)
                                {
                                    if (formLogic.RoutingViewModel.UserList.ToList().Find(u => u.UserId == cacheService.CacheData.User.UserId) != null)
                                    {
                                        roleId = formLogic.RoutingViewModel.Routing.OriginatorRoleId;

                                    }
                                    else
                                    {
                                        roleId = userRoles[0];
                                    }

                                }

                                // No overlap: the routing's first role is used. An empty RoleList
                                // makes FirstOrDefault return null and the RoleId access throw,
                                // which the inner catch logs with roleId still -1.
                                if (roleId < 0)
                                {
                                    roleId = formLogic.RoutingViewModel.RoleList.FirstOrDefault().RoleId;
                                }
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e.Message);
                            }

                        }
                        else
                        {
                            // Bounce-start skips the role matching entirely and always acts as the
                            // originator.
                            if (type == (int)RoutingType.BOUNCESTART)
                            {
                                roleId = formLogic.RoutingViewModel.Routing.OriginatorRoleId;
                            }
                            else
                            {
                                // Keyed by role id, so a role listed twice in RoleList makes Add
                                // throw. The outer catch logs it, and -1 is returned.
                                var userRoles = new Dictionary<int, Role>();
                                foreach (var routingRole in formLogic.RoutingViewModel.RoleList)
                                {
                                    var userRole = cacheService.CacheData.User.UserRoleList.Find(x => x.RoleId == routingRole.RoleId);
                                    if (userRole != null)
                                    {
                                        userRoles.Add(userRole.RoleId, routingRole);
                                    }
                                }

                                // Exactly one match is used directly, and several matches go to
                                // the picker. No match leaves -1 for the fallback below.
                                if (userRoles.Count == 1)
                                {
                                    roleId = userRoles.Values.ToList()[0].RoleId;
                                }
                                else if (userRoles.Count > 1)
                                {
                                    var selectedRoleId = await PopupHelper.ChooseRoleFromList(userRoles.Values.ToList());
                                    roleId = selectedRoleId;
                                }


                            }
                        }

                        // Fallback for any path still holding a negative id: the routing's first
                        // role, or the originator role if that is negative or RoleList is empty. A
                        // roleId of 0 fails both this test and the next, so 0 is returned without
                        // touching GlobalParameters.
                        if (roleId < 0)
                        {
                            try
                            {
                                roleId = formLogic.RoutingViewModel.RoleList.FirstOrDefault().RoleId;

                                if (roleId < 0)
                                {
                                    roleId = formLogic.RoutingViewModel.Routing.OriginatorRoleId;
                                }
                            }
                            catch (Exception e)
                            {
                                roleId = formLogic.RoutingViewModel.Routing.OriginatorRoleId;
                            }

                        }

                        if (roleId > 0)
                        {
                            // An id that is not on the routing's RoleList is replaced with one of
                            // the user's own cached roles. It is taken directly when there is
                            // exactly one and chosen through the popup otherwise.
                            var role = formLogic.RoutingViewModel.RoleList.Where(x => x.RoleId == roleId).FirstOrDefault();
                            if (role == null)
                            {
                                var userRoles = new Dictionary<int, Role>();
                                // Duplicate role ids in the cache make Add throw, which ends the
                                // method with the current roleId.
                                foreach (var userRole in cacheService.CacheData.User.UserRoleList)
                                {
                                    userRoles.Add(userRole.RoleId, userRole.Role);
                                }

                                if (userRoles.Count == 1)
                                {
                                    roleId = userRoles.Values.FirstOrDefault().RoleId;
                                }
                                else
                                {
                                    var selectedRoleId = await PopupHelper.ChooseRoleFromList(userRoles.Values.ToList());
                                    roleId = selectedRoleId;
                                }

                                // If the picked id is not among the cached roles, Find returns
                                // null and the .Role access throws. The catch logs it, roleId
                                // stays as picked, and GlobalParameters are not updated.
                                role = cacheService.CacheData.User.UserRoleList.Find(x => x.RoleId == roleId).Role;
                            }

                            if (role != null)
                            {
                                // Every global parameter named RoleId, RoleName or RoleDescription
                                // is overwritten with the resolved role's values; other parameters
                                // are left alone.
                                for (var i = 0; i < formLogic.GlobalParameters.Count; i++)
                                {
                                    if (formLogic.GlobalParameters[i].Name == "RoleId")
                                    {
                                        formLogic.GlobalParameters[i].Value = role.RoleId;
                                    }

                                    if (formLogic.GlobalParameters[i].Name == "RoleName")
                                    {
                                        formLogic.GlobalParameters[i].Value = role.RoleName;
                                    }

                                    if (formLogic.GlobalParameters[i].Name == "RoleDescription")
                                    {
                                        formLogic.GlobalParameters[i].Value = role.RoleDescription;
                                    }

                                }
                            }


                        }

                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }

                return roleId;
            }
            else
            {
                return formLogic.RoleId;

            }
        }

        /// <summary>
        /// Sets ReadOnlyRegex on the fields in place and reports whether the form opens for review.
        /// With a positive roleId and RoutingActionId 5 or IsReview set, fields get "True", except
        /// control types 18, 19 and 21, which get an empty string. The result is true if the form
        /// has any field. RoutingActionId 8 or 3 sets "True" on every field but returns false. A
        /// roleId of 0 or below changes nothing and returns false. A null argument throws
        /// NullReferenceException in the first loop.
        /// </summary>
        public static bool GetFormAccess(RoutingViewModel<TransactionViewModel> routingViewModel = null, int roleId = -1)
        {
            var result = false;
            foreach (var row in routingViewModel.TransactionViewModel.Form.FormRows)
            {
				foreach (var column in row.FormColumns)
				{
					foreach (var field in column.Fields)
					{
						if (roleId > 0)
						{
							if (routingViewModel.Routing.RoutingActionId == 5 || routingViewModel.IsReview)
							{
								result = true;
								if (field.ControlTypeId == 18 || field.ControlTypeId == 19 || field.ControlTypeId == 21)
								{
									field.ReadOnlyRegex = string.Empty;
								}
								else
								{
									field.ReadOnlyRegex = "True";
								}
							}
							else if (routingViewModel.Routing.RoutingActionId == 8 || routingViewModel.Routing.RoutingActionId == 3)
							{
								field.ReadOnlyRegex = "True";
							}
						}

					}

				}
            }

            return result;
        }

        /// <summary>
        /// Parses with the current culture. If that fails and the text has a '.', it retries with
        /// every '.' replaced by ','. Text that still does not parse, and null, give float.NaN
        /// rather than 0. NaN compares unequal to everything, itself included, so callers must test
        /// the result with float.IsNaN.
        /// </summary>
        public static float ToFloat(string str)
        {
            try
            {
                float result;
                if (float.TryParse(str, out result))
                {
                    return result;
                }
                else
                {
                    if (str.Contains("."))
                    {
                        str = str.Replace(".", ",");
                        if (float.TryParse(str, out result))
                        {
                            return result;
                        }
                        else
                        {
                            return float.NaN;
                        }
                    }
                    
                    return float.NaN;

                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return float.NaN;
            }
        }

        /// <summary>
        /// Looks up obj, or "prefix.obj" when a prefix is given, in the translation dictionary,
        /// defaulting to the cached TranslationList. A missing key returns defaultString, or obj
        /// when defaultString is null or empty, so Translate("Forms", "Name", "") returns "Name"
        /// unless "Forms.Name" has a translation. An exception inside the try, such as a null
        /// TranslationList, falls back the same way.
        /// </summary>
        public static string Translate(string prefix, string obj, string defaultString, TranslationList translation = null)
        {
            if (translation == null)
            {
                // This runs before the try, so an exception while reaching the cache is not caught
                // here.
                translation = App.GetService<ICacheService>().CacheData.TranslationList;
            }

            try
            {

                if (string.IsNullOrEmpty(prefix))
                {

                    if (translation.Data.ContainsKey(obj))
                    {
                        return translation.Data[obj];
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(defaultString))
                        {
                            return obj;
                        }

                        return defaultString;

                    }

                }
                else
                {
                    if (translation.Data.ContainsKey(prefix + "." + obj))
                    {
                        return translation.Data[prefix + "." + obj];
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(defaultString))
                        {
                            return obj;
                        }

                        return defaultString;
                    }
                }

            }
            catch (Exception e)
            {
                if (string.IsNullOrEmpty(defaultString))
                {
                    return obj;
                }

                return defaultString;
            }
        }


        /// <summary>
        /// Keeps each transaction whose JsonData has a property name or value text containing
        /// sortBy, compared in lower case, so "abc" matches a property named "ABCode" or a value
        /// "xabcx". Values are compared through JToken.ToString, so a nested object is matched
        /// against its JSON text. Input order is kept, and a null sortBy throws before the try.
        /// </summary>
        public static List<TransactionAndWorkflowModel> FilterTransactionWorkflowModels(string sortBy, List<TransactionAndWorkflowModel> transactionList)
        {
            sortBy = sortBy.ToLower();
            var resultList = new List<TransactionAndWorkflowModel>();
            try
            {
                foreach (var trans in transactionList)
                {
                    bool add = false;
                    foreach (var prop in trans.JsonData.Properties())
                    {
                        if (prop.Name.ToLower().Contains(sortBy))
                        {
                            add = true;
                        }

                        // Once a property name has matched, value checks are skipped, but the
                        // remaining properties are still visited.
                        if (!add)
                        {
                            if (prop.Value.ToString().ToLower().Contains(sortBy))
                            {
                                add = true;
                            }
                        }

                    }

                    if (add)
                    {
                        resultList.Add(trans);

                    }

                }
            }
            catch
            {
                // The placeholder is appended after any matches found before the failure, so the
                // list can hold both.
                resultList.Add(new TransactionAndWorkflowModel() { FormName = "Nothing to show here" });

            }

            return resultList;
        }

        /// <summary>
        /// Turns a range "a/b/c - d/e/f" into a short label. The text must split on '-' into
        /// exactly two parts of three numeric components each; a part that does not adds nothing. A
        /// first component above 2000 is read as year/month/day, otherwise as day/month/year. So
        /// d1/m1/y1 - d2/m2/y2 becomes "d1-d2 Mon2", with Mon2 the second month's abbreviated name
        /// in the current culture and leading zeros dropped.
        /// </summary>
        public static string FormatDateStringForLable(string dateRangeString)
        {
            var resultString = string.Empty;
            var dates = dateRangeString.Replace(" ", string.Empty).Split('-');
            if (dates.Length == 2)
            {
                for (int i = 0; i < dates.Length; i++)
                {
                    var date = dates[i].Split('/');
                    if (date.Length == 3)
                    {
                        var dayInfo = new List<int>();
                        for (int j = 0; j < date.Length; j++)
                        {
                            var x = 0;
                            if (!int.TryParse(date[j], out x))
                            {
                                break;
                            }
                            else
                            {
                                dayInfo.Add(x);
                            }
                        }

                        if (dayInfo.Count == 3)
                        {
                            if (dayInfo[0] > 2000)
                            {
                                // The DateTime is built for both parts, so an impossible value
                                // such as month 13 throws ArgumentOutOfRangeException, which is
                                // not caught here.
                                var localDate = new DateTime(dayInfo[0], dayInfo[1], dayInfo[2]);
                                if (i == 0)
                                {
                                    resultString = string.Format("{0}", dayInfo[2]);
                                }
                                else
                                {
                                    resultString = resultString + string.Format("-{0} {1}", dayInfo[2], localDate.ToString("MMM"));
                                }
                            }
                            else
                            {
                                var localDate = new DateTime(dayInfo[2], dayInfo[1], dayInfo[0]);
                                if (i == 0)
                                {
                                    resultString = string.Format("{0}", dayInfo[0]);
                                }
                                else
                                {
                                    resultString = resultString + string.Format("-{0} {1}", dayInfo[0], localDate.ToString("MMM"));
                                }
                            }

                        }

                    }

                }
            }



            return resultString;
        }

        /// <summary>
        /// Builds a map pin from a default value of the form "lat lon", with quotes removed. The
        /// label shows both values to three decimals in the current culture, and the pin stays at
        /// 0,0 if every source fails. A null default value throws on the first Replace.
        /// </summary>
        public static async Task<Pin> GetCoordinatesFromDefaultValue(string defaultValue)
        {
            defaultValue = defaultValue.Replace("\"", string.Empty);
            var lat = 0d;
            var lon = 0d;
            if (!string.IsNullOrEmpty(defaultValue))
            {
                // Exactly one space must separate the two numbers; any other shape leaves both
                // coordinates at 0.
                var temp = defaultValue.Split(' ');
                if (temp.Length == 2)
                {
                    double.TryParse(temp[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lat);
                    double.TryParse(temp[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lon);

                    // Read with '.' as the decimal mark whatever the device culture. A zero from
                    // either parse is treated as a failure. It retries with ',' as the decimal mark
                    // in the device culture, then falls back to the device location. A real coordinate of
                    // exactly 0 is therefore never kept.
                    if (lat == 0d || lon == 0d)
                    {
                        double.TryParse(temp[0].Replace(".", ","), out lat);
                        double.TryParse(temp[1].Replace(".", ","), out lon);
                    }
                }

                // Also reached when the text did not split into two parts, since both coordinates
                // are still 0.
                if (lat == 0d || lon == 0d)
                {
                    try
                    {
                        var cts = new System.Threading.CancellationTokenSource();
                        // The 4000 ms token bounds the wait. Cancellation surfaces as an exception
                        // that is logged, leaving whatever coordinates were parsed.
                        cts.CancelAfter(4000);
                        var location = await Geolocation.GetLocationAsync(new Xamarin.Essentials.GeolocationRequest(Xamarin.Essentials.GeolocationAccuracy.Medium), cts.Token);
                        if (location != null)
                        {
                            lat = location.Latitude;
                            lon = location.Longitude;
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }

            }
            else
            {
                try
                {
                    var cts = new System.Threading.CancellationTokenSource();
                    cts.CancelAfter(4000);
                    var location = await Geolocation.GetLocationAsync(new Xamarin.Essentials.GeolocationRequest(Xamarin.Essentials.GeolocationAccuracy.Medium), cts.Token);
                    if (location != null)
                    {
                        lat = location.Latitude;
                        lon = location.Longitude;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }

            var pin = new Pin()
            {
                Type = PinType.Place,
                Label = lat.ToString("0.000") + " " + lon.ToString("0.000"),
                Position = new Position(lat, lon),
            };

            return pin;
        }

		/// <summary>
		/// Inserts StaticValues.ThousandSeperator into the integer part every three digits from the
		/// right, and truncates the decimals, without rounding, to StaticValues.DecimalCount
		/// characters. Only the first character of StaticValues.DecimalSeperator is used for the
		/// split, and at most ten separators are inserted.
		/// </summary>
		public static string SeperateThousand(string value)
		{
			var decimals = string.Empty;
			string[] values = value.Split(StaticValues.DecimalSeperator.ToCharArray()[0]);
            var temp = values[0];
			if (values.Length > 1)
			{
				decimals = values[1];
			}
            int[] indexTag = { 3, 6, 9, 12, 15, 18, 21, 24, 27, 30 };
			for (int i = 0; i < indexTag.Length; i++)
			{
				// Positions are counted from the end, and adding i skips the separators already
				// inserted, which holds for a one-character separator. With separator S, "1234567"
				// becomes "1234S567" at index 3 and then "1S234S567" at index 7.
				var index = indexTag[i] + i;
                if (temp.Length <= index)
				{
					break;
				}
                temp = temp.Insert(temp.Length - index, StaticValues.ThousandSeperator);
			}
			// The separator is added back only when the input had one, so a value ending in the
			// decimal separator keeps it, with nothing after it.
			if (value.Contains(StaticValues.DecimalSeperator))
			{
				if (decimals.Length > StaticValues.DecimalCount)
				{
					return temp + StaticValues.DecimalSeperator + decimals.Substring(0, StaticValues.DecimalCount);
				}
				else
				{
					return temp + StaticValues.DecimalSeperator + decimals;
				}
			}
			else
			{
				return temp;
			}
		}

		/// <summary>
		/// Copies the value under fieldLookup.LookupColumn in jsonDataObject.Data into the form
		/// object for fieldLookup.FieldId as a string. Fields not on the form are ignored. A
		/// missing or null entry throws and is logged, leaving the field unchanged.
		/// </summary>
		public static void AssignFieldLookups(FormLogic formLogic , FieldLookup fieldLookup, FieldViewType type, JsonDataObject jsonDataObject)
		{
			var fieldId = (int)fieldLookup.FieldId;
			try
			{
				if (formLogic.ObjectsInForm.ContainsKey(fieldId))
				{
                    var stringValue = jsonDataObject.Data[fieldLookup.LookupColumn].ToString();
                    formLogic.ObjectsInForm[fieldId].FieldObject.Value = stringValue;


				}
			}
			catch (Exception e)
			{
                Console.WriteLine(e.Message);
			}

		}

		/// <summary>
		/// A null date becomes "-"; otherwise the value is formatted with StaticValues.DateFormat
		/// in the current culture.
		/// </summary>
		public static string DateToString(DateTime? dateTime)
		{
			if (dateTime.HasValue)
			{
				return dateTime.Value.ToString(StaticValues.DateFormat);
			}

			return "-";
		}

		/// <summary>
		/// Translates the name under the "Forms" prefix, falling back to the name itself, then cuts
		/// it to StaticValues.StringLenght characters, the trailing "..." included. With a limit of
		/// 10, "ABCDEFGHIJKL" becomes "ABCDEFG...". Null or empty input gives an empty string, as
		/// does any exception, such as a limit below 3 making Substring throw.
		/// </summary>
		public static string StringCutter(string name)
		{
			try
			{
				if (!string.IsNullOrEmpty(name))
				{
					name = Translate("Forms", name, name);
					if (name.Length > StaticValues.StringLenght)
					{
						name = name.Substring(0, StaticValues.StringLenght - 3) + "...";
					}
					return name;
				}

				return string.Empty;
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				return string.Empty;
			}
		}

		/// <summary>
		/// Turns each (id, name) pair into a Tenant, in input order. A Tenant is skipped when
		/// List.Contains reports it as already present, which goes through Tenant's own equality. A
		/// null tuple throws and is logged, and only that entry is skipped.
		/// </summary>
		public static List<Tenant> GetTenantsFromLoginResult(IEnumerable<Tuple<int, string>> tenants)
		{
			var list = new List<Tenant>();
			foreach (var tuple in tenants)
			{
				try
				{
					var tenant = new Tenant()
					{
						TenantId = tuple.Item1,
						TenantName = tuple.Item2,

					};
					if (!list.Contains(tenant))
					{
						list.Add(tenant);
					}

				}
				catch (Exception e)
				{
					System.Console.WriteLine(e.Message);
				}
			}
			return list;
		}

		/// <summary>
		/// Cleans a default value. Text containing "{|" becomes empty. Otherwise both quote
		/// characters are removed, and for data types 3 and 2 the thousand separator too, so with
		/// ',' as separator "\"1,250\"" becomes "1250". A null string throws inside the try and
		/// yields an empty string.
		/// </summary>
		public static string PurifyDefaultString(string str, int dataTypeId)
		{
            try
            {
                if (!str.Contains("{|"))
                {
                    str = str.Replace("\"", string.Empty);
                    str = str.Replace("'", string.Empty);
                    if (dataTypeId == 3 || dataTypeId == 2)
                    {
                        str = str.Replace(StaticValues.ThousandSeperator,
                            string.Empty);
                    }

                    return str;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception e)
            {
                return string.Empty;
            }
		}

		/// <summary>
		/// Resolves an image value to a file-store id. A negative number names an entry in the
		/// cached local media list, which is uploaded; if the upload returns 57, "-4" becomes "57".
		/// Positive numbers pass through unchanged. Non-numeric text, zero, and negative ids that
		/// are not cached or fail to upload all come back empty. Upload exceptions are not caught
		/// here.
		/// </summary>
		public static async Task<string> CheckFileStoreId(string value)
		{
			var signatureId = 0;
			if (int.TryParse(value, out signatureId))
			{
				if (signatureId < 0)
				{
					var fileService = App.GetService<IFileStoreService>();
					var cacheService = App.GetService<ICacheService>();
					if (fileService != null && cacheService != null)
					{
						if (cacheService.CacheTransactions.LocalMediaList.MediaList.ContainsKey(signatureId))
						{
							var uploadResult =
								await fileService.UploadFilesToFileStore(cacheService.CacheTransactions.LocalMediaList
									.MediaList[signatureId]);
							if (uploadResult.IsSuccess)
							{
								signatureId = uploadResult.Value;
								value = signatureId.ToString();
							}
						}

					}
				}
			}

			// signatureId is still the parsed negative id whenever no upload succeeded, so every
			// such case, like 0 and unparsable text, ends as an empty string.
			if (signatureId <= 0)
			{
				value = string.Empty;
			}


			return value;
		}

		/// <summary>
		/// Converts string value to decimal 10,2
		/// </summary>
		/// <param name="stringValue"></param>
		/// <returns></returns>
		public static decimal StringToDecimal(string stringValue)
		{
			// Splits on the first separator found, ',' before '.', and adds the fraction to the
			// integer part itself rather than relying on the culture's decimal mark. "12,5" gives
			// 12 + 5/10 = 12.5. Only the first two parts are used, so "1.2.3" gives 1.2. An
			// integer part that does not parse gives 0, as for ".5", and a null string throws
			// NullReferenceException.
			decimal result = 0;
			var values = new string[0];
			if (stringValue.Contains(","))
			{
				values = stringValue.Split(',');
			}else if (stringValue.Contains("."))
			{
				values = stringValue.Split('.');
			}
			else
			{
				values = new[] { stringValue };
			}

			if (values.Length > 0 && decimal.TryParse(values[0], out result))
			{
				if (values.Length > 1)
				{
					var temp = 0m;
					if (decimal.TryParse(values[1], out temp))
					{
						// Divides once per digit of the text, not of the parsed value, so "05"
						// gives 0.05 and "1.05" stays 1.05.
						for (var k = 0; k < values[1].Length; k++)
						{
							temp /= 10m;
						}
						// The sign is read from the text rather than from result, so "-0.5" gives
						// 0 - 0.5 = -0.5 even though the integer part parsed as 0.
						result = values[0].TrimStart().StartsWith("-") ? result - temp : result + temp;

					}

				}
			}

			return result;
		}

		/// <summary>
		/// Converts string value to Double 10,2
		/// </summary>
		/// <param name="stringValue"></param>
		/// <returns></returns>
		public static double StringToDouble(string stringValue)
		{
			// Same split, digit-count and sign rules as StringToDecimal, but in double arithmetic:
			// "3,14" gives 3 + 14/10^2, with the usual binary rounding of double.
			var result = 0d;
			var values = new string[0];
			if (stringValue.Contains(","))
			{
				values = stringValue.Split(',');
			}else if (stringValue.Contains("."))
			{
				values = stringValue.Split('.');
			}
			else
			{
				values = new[] { stringValue };
			}

			if (values.Length > 0 && double.TryParse(values[0], out result))
			{
				if (values.Length > 1)
				{
					var temp = 0d;
					if (double.TryParse(values[1], out temp))
					{
						temp = temp / Math.Pow(10, values[1].Length);
						result = values[0].TrimStart().StartsWith("-") ? result - temp : result + temp;

					}

				}

			}

			return result;
		}
    }

}
