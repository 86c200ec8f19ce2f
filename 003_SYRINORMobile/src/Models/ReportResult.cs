/*
 * Holds a report request, its data and a SaveData flag that is set from the request's parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYRINOR.Core.DTO;

namespace SYRINOR.Mobile.Models
{
    public class ReportResult
    {
        public ReportResult(int reportId, IEnumerable<QueryParameter> parameters = null)
        {
            SaveData = false;
            ReportRequest = new ReportRequest {ReportId = reportId};

            if (parameters != null)
            {
                ReportRequest.Parameters = parameters;
                // SaveData is true only for exactly one parameter named userid, in any case.
                // [UserId] gives true, while [UserId, Year] or no parameters give false. A
                // parameter with a null name throws out of the constructor.
                if (parameters.Count() == 1)
                {
                    foreach (var parameter in parameters)
                    {
                        if (parameter.Name.ToLower() == "userid")
                        {
                            SaveData = true;
                        }
                    }
                }
            }
        }

        public ReportRequest ReportRequest { get; set; }

        public ReportData ReportData { get; set; }

        public DateTime WhenUpdated { get; set; }

        public bool SaveData { get; set; }
    }
}
