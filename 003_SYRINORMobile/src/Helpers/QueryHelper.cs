/*
 * Builds query requests and parameter lists for queries run from forms.
 * GenerateQueryRequestWithUserId copies a query into a QueryRequest through a JSON round trip and
 * adds a UserId parameter when the query text uses @userid. AddFieldViewParameters and
 * AddColumnParameters read values from field views, flag empty ones, and append them through
 * AddParameters, which also clears SaveQueryResult. GetQueryResultFromForm walks every column and
 * field of a form and collects QueryResult and ReportResult items for queries that need no
 * parameter or only the user id. Failures are logged and partial results are kept rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYRINOR.Core.Common;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Models;
using Newtonsoft.Json;

namespace SYRINOR.Mobile.Helpers
{
    public static class QueryHelper
    {
        /// <summary>
        /// Adds userid parameter to the querystring if required and generate it
        /// </summary>
        /// <param name="query"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static QueryRequest GenerateQueryRequestWithUserId(Core.Models.Query query, int userId) 
        {       
            QueryRequest queryRequest = null;
            try
            {
                // Serializing and deserializing copies properties with matching names from the
                // Query into a new QueryRequest, so later edits to the request do not touch the
                // query.
                queryRequest = JsonConvert.DeserializeObject<QueryRequest>(JsonConvert.SerializeObject(query));

                // The check ignores case, so "@userid" in any case gets the parameter.
                if (query.QueryString.ToLower().Contains("@userid"))
                {
                    // This replaces any parameter list the copy already had with the single UserId
                    // parameter. The value is the int id, although its type is marked Text.
                    List<QueryParameter> query_parameters = new List<QueryParameter> { 
                        new QueryParameter
                        { 
                            Name = "UserId",
                            Value = userId,
                            Type = Core.Enums.DataType.Text
                        }
                    };
                    queryRequest.QueryParameterList = query_parameters;
                }
                // Three dashboard queries are recognised by their exact name. Their ids are saved
                // in StaticValues and shown in a toast.
                if (query.QueryName == "Dashboard - User action performance")
                {
                    StaticValues.UserActionPerformance = query.QueryId;
                    VisualHelper.Toast($"UserActionPerformance: {query.QueryId}", true);
                }
                else if (query.QueryName == "Dashboard - Transactions Actioned")
                {
                    StaticValues.TransactionsActioned = query.QueryId;
                    VisualHelper.Toast($"TransactionsActioned: {query.QueryId}", true);
                }
                else if (query.QueryName == "Dashboard - My actions")
                {
                    StaticValues.MyActions = query.QueryId;
                    VisualHelper.Toast($"MyActions: {query.QueryId}", true);
                }
            }
            catch(Exception e) {
                // The log entry names the query. The returned request is null if the copy failed,
                // or a copy without the UserId parameter if a later step failed.
                App.Log( System.Reflection.MethodBase.GetCurrentMethod(), query.QueryName + ": " + e.Message, true);
            }
            return queryRequest;
        }

        /// <summary>
        /// Add fieldviews with the parameter id and values to the current parameters in the query result (make sure no duplicates)
        /// </summary>
        /// <param name="queryResult"></param>
        /// <param name="fieldViewList"></param>
        /// <returns></returns>
        public static QueryResult AddFieldViewParameters(QueryResult queryResult, List<FieldView> fieldViewList = null)  
        {
            try 
            {
                // A null list leaves the result unchanged.
                if (fieldViewList != null) 
                {
                    List<QueryParameter> parametersToAdd = new List<QueryParameter>();
                    foreach (var fieldView in fieldViewList) 
                    {
                        // A field whose name is already in the parameter list is skipped. Two
                        // field views with the same new name are both added, because
                        // parametersToAdd is not checked.
                        if (queryResult.QueryRequest.QueryParameterList.ToList().Find(x => x.Name == fieldView.Field.FieldName) == null) 
                        {
                            // An empty value marks the field invalid and shows a toast but does
                            // not stop the loop. The result is still returned with the values that
                            // were not empty.
                            if (string.IsNullOrEmpty(fieldView.StringValue))
                            {
                                fieldView.FieldObject.IsValid = false;
                                VisualHelper.Toast($"Please enter a value for: " + fieldView.Field.FieldName, "syrinor_icon.png", false, 4);
                            }
                            else
                            {
                                fieldView.FieldObject.IsValid = true;
                                var param = new QueryParameter() 
                                { 
                                    Name = fieldView.Field.FieldName,
                                    Value = fieldView.StringValue,
                                    Type = Core.Enums.DataType.Text
                                };
                                parametersToAdd.Add(param);
                            }
                        }   
                    }
                    // Only new parameters with values reach AddParameters. If there are none, the
                    // result and its SaveQueryResult flag stay as they were.
                    queryResult = AddParameters(queryResult, parametersToAdd);
                }
            }
            catch(Exception e) 
            {
                App.Log(System.Reflection.MethodBase.GetCurrentMethod(), e.Message ?? "", true);
            }
            return queryResult;
        }

        /// <summary>
        /// Add column parameters with the current user ids and values to the current parameters in the query result
        /// </summary>
        /// <param name="queryResult"></param>
        /// <param name="columnParameters"></param>
        /// <param name="fieldViewList"></param>
        /// <returns></returns>
        public static QueryResult AddColumnParameters(QueryResult queryResult, IEnumerable<ColumnParameter> columnParameters, Dictionary<long, FieldView> fieldViewList )  
        {
            // This starts true and is cleared by any empty value. The method then returns null, so
            // callers can tell that the query should not run.
            bool areRequiredParametersFilled = true;
            if (columnParameters != null && columnParameters.Any()) 
            {
                List<QueryParameter> parametersToAdd = new List<QueryParameter>();
                
                foreach (var columnParamter in columnParameters) 
                {
                    if (columnParamter.ColumnParameterFields != null) 
                    {
                        foreach (var columnParamField in columnParamter.ColumnParameterFields) 
                        {
                            
                            // Field ids missing from the dictionary are skipped, and so are fields
                            // named userid in any letter case. A null fieldViewList throws here.
                            if(fieldViewList.ContainsKey(columnParamField.FieldId) && fieldViewList[columnParamField.FieldId].Field.FieldName.ToLower() != "userid") 
                            {
                                if (string.IsNullOrEmpty(fieldViewList[columnParamField.FieldId].StringValue)) 
                                {
                                    fieldViewList[columnParamField.FieldId].IsRequired = true;
                                    fieldViewList[columnParamField.FieldId].SetRequiredState();
                                    VisualHelper.Toast($"Please enter a value for: " + fieldViewList[columnParamField.FieldId].Field.FieldName, "syrinor_icon.png", false, 4);
                                    areRequiredParametersFilled = false;
                                }
                                // Unlike in AddFieldViewParameters, empty values are still added
                                // as parameters. The null return below is what stops the query.
                                parametersToAdd.Add(new QueryParameter() 
                                { 
                                    Name = fieldViewList[columnParamField.FieldId].Field.FieldName,
                                    Value = fieldViewList[columnParamField.FieldId].StringValue,
                                    Type = Core.Enums.DataType.Text
                                });
                            }
                        }
                    }
                }
                // Parameters are appended even when some values were empty, so the passed
                // queryResult object is changed before null may be returned.
                queryResult = AddParameters(queryResult, parametersToAdd);
            }
            if (!areRequiredParametersFilled) 
            {
                return null;
            }
            return queryResult;
        }


        /// <summary>
        /// Add the parameters to the existing parameters in the query result
        /// </summary>
        /// <param name="queryResult"></param>
        /// <param name="parametersToAdd"></param>
        /// <returns></returns>
        static QueryResult AddParameters(QueryResult queryResult, List<QueryParameter> parametersToAdd) 
        {
            // The method appends to a copy and assigns it back, so the result does not depend on
            // the collection type the list held. Parameter names are not checked for duplicates.
            if(parametersToAdd.Count > 0) 
            {
                var existing_params = queryResult.QueryRequest.QueryParameterList.ToList();
                existing_params.AddRange(parametersToAdd);
                queryResult.QueryRequest.QueryParameterList = existing_params;
                // Adding any parameter marks the result as not to be saved. An empty list changes
                // nothing.
                queryResult.SaveQueryResult = false;
            }
            return queryResult;
        }

        /// <summary>
        /// Get a list of queryresults from a form to populate controls that requires data
        /// </summary>
        /// <param name="form"></param>
        /// <returns></returns>
        public static List<object> GetQueryResultFromForm(Core.Models.Workflow.Form form, int userId) 
        {
            List<object> queryResults = new List<object>();
            List<Field> fields = new List<Field>();

            // One UserId parameter list is built once and shared by every result created below.
            var userIdParam = new List<QueryParameter> 
            { 
                new QueryParameter
                {
                    Name = "UserId",
                    Value = userId,
                    Type = Core.Enums.DataType.Text
                }
            };

            try
            {
                foreach (FormRow row in form.FormRows)
                {
                    foreach (FormColumn col in row.FormColumns)
                    { 
                        try 
                        {
                            // Only the first column parameter's query is used.
                            if (col.ColumnTypeId == (int)ColumnTypes.Query && col.ColumnParameters != null)
                            {
                                ColumnParameter colParameter= col.ColumnParameters.First();
                                // A query with no '@' is added as it is. A query with '@' is added
                                // only if @userid is its only kind of parameter: "where a=@userid"
                                // is kept, but "where a=@userid and b=@x" is dropped.
                                if (colParameter.Query.QueryString.ToLower().Contains("@")) {
                                    if (colParameter.Query.QueryString.ToLower().Contains("@userid") && !colParameter.Query.QueryString.ToLower().Replace("@userid", string.Empty).Contains("@"))
                                    {
                                        queryResults.Add(new QueryResult(userIdParam,colParameter.Query));
                                    }
                                }
                                else 
                                {
                                    queryResults.Add(new QueryResult(userIdParam,colParameter.Query));
                                }
                            }
                        }
                        catch(Exception ex) 
                        { 
                            // A failing column is logged and skipped, but its fields are still
                            // collected below.
                            App.Log(new LogModel("QueryHelper", "GetQueryResultFromForm", ex.Message, col));
                        }
                        // Fields from every column are gathered first, so the second pass can look
                        // up info-parameter fields across the whole form.
                        foreach (Field field in col.Fields)
                        {
                            fields.Add(field);
                        }
                    }
                }

                foreach (Field field in fields)
                {
                    try 
                    {
                        if (field.Finder.FinderId > 0) 
                        {
                            // Splitting on '@' counts the parameters. One part means there is
                            // none, and two parts with exactly "userid" after the '@' means only
                            // the user id. So "select x where u=@userid" is kept, but "where
                            // u=@userid order by x" is dropped.
                            string[] splitqry = field.Finder.Query.QueryString.ToLower().Split('@');

                            if(splitqry.Length == 2) 
                            {
                                if(splitqry[1].ToLower() == "userid") 
                                {
                                    queryResults.Add(new QueryResult(userIdParam, field.Finder.Query));
                                }
                            }
                            else if(splitqry.Length == 1) 
                            {
                                queryResults.Add(new QueryResult(userIdParam, field.Finder.Query));
                            }
                        }
                        if (field.InfoField.InfoFieldId > 0) 
                        {
                            // An info field without parameters gets a ReportResult with no
                            // parameters.
                            if (!field.InfoField.InfoParameters.Any())
                            {
                                queryResults.Add(new ReportResult(field.InfoField.ReportId));
                            }
                            else
                            {
                                try 
                                {
                                    // With exactly one parameter, the report is added only if that
                                    // parameter points to a field named userid, and more
                                    // parameters add nothing. A parameter whose field is not in
                                    // the form makes Find return null, and the resulting exception
                                    // is written to the console.
                                    if (field.InfoField.InfoParameters.Count() == 1) 
                                    {
                                        List<InfoParameter> param = field.InfoField.InfoParameters.ToList();
                                        if(fields.Find(x => x.FieldId == param[0].FieldId).FieldName.ToLower() == "userid") {
                                            queryResults.Add(new ReportResult(field.InfoField.ReportId, userIdParam));
                                        }
                                    }
                                }
                                catch(Exception e) 
                                {
                                    System.Console.WriteLine(e.Message ?? "");
                                }
                            }
                        }
                    }
                    catch(Exception ex) 
                    {
                        App.Log(new LogModel("QueryHelper","GetQueryResultFromForm", ex.Message, field));
                    }
                }
            }
            catch(Exception e) 
            {
                App.Log(new LogModel("QueryHelper","GetQueryResultFromForm", e.Message, form));
            }
            return queryResults;
        }
    }
}
