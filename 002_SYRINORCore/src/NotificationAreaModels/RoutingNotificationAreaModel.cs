/*
 * Gives typed, read-only access to routing details held in a list of query parameters. Each
 * property passes its own name to GetValue, which finds the first parameter with exactly that name
 * and returns its value, or a default chosen by the parameter's type. Number properties then go
 * through Convert, and string properties are cast. The list passed to the constructor is kept by
 * reference and read on every access, so later changes to it show through.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SYRINOR.Core.NotificationAreaModels
{
    public class RoutingNotificationAreaModel : BaseNotificationAreaModel
    {
        /// <summary>
        /// The list must not be null: GetValue calls FirstOrDefault on it, which throws
        /// ArgumentNullException for null.
        /// </summary>
        public RoutingNotificationAreaModel(List<QueryParameter> queryParams)
        {
            this.queryParams = queryParams;
        }

        /// <summary>
        /// A missing parameter gives 0, since Convert.ToInt64 turns null into 0; a parameter
        /// holding text that is not a number throws FormatException.
        /// </summary>
        public long RoutingId {
            get {
                return Convert.ToInt64(GetValue(nameof(RoutingId)));
            }
        }
        public long TransactionId {
            get {
                return Convert.ToInt64(GetValue(nameof(TransactionId)));
            }
        }
        /// <summary>
        /// A missing parameter gives null, while one with Type Text and a null value gives an empty
        /// string.
        /// </summary>
        public string TransactionName {
            get {
                return (string)GetValue(nameof(TransactionName));
            }
        }
        public long DocumentNumber {
            get {
                return Convert.ToInt64(GetValue(nameof(DocumentNumber)));
            }
        }
        public string DocumentNumberFormatted {
            get {
                return (string)GetValue(nameof(DocumentNumberFormatted));
            }
        }
        /// <summary>
        /// Convert.ToInt32 throws OverflowException when the stored value is outside the int range,
        /// for example a long of 3000000000.
        /// </summary>
        public int ProcessId
        {
            get
            {
                return Convert.ToInt32(GetValue(nameof(ProcessId)));
            }
        }
        public string ProcessName
        {
            get
            {
                return (string)GetValue(nameof(ProcessName));
            }
        }
        public int TransactionTypeId {
            get {
                return Convert.ToInt32(GetValue(nameof(TransactionTypeId)));
            }
        }
        public string TransactionTypeName {
            get {
                return (string)GetValue(nameof(TransactionTypeName));
            }
        }
        public int FormId {
            get {
                return Convert.ToInt32(GetValue(nameof(FormId)));
            }
        }
        public string FormName {
            get {
                return (string)GetValue(nameof(FormName));
            }
        }
        public int ActivityId {
            get {
                return Convert.ToInt32(GetValue(nameof(ActivityId)));
            }
        }
        public string ActivityName {
            get {
                return (string)GetValue(nameof(ActivityName));
            }
        }
        public int RoleId {
            get {
                return Convert.ToInt32(GetValue(nameof(RoleId)));
            }
        }
        public string RoleName {
            get {
                return (string)GetValue(nameof(RoleName));
            }
        }        
        public int UserId {
            get {
                return Convert.ToInt32(GetValue(nameof(UserId)));
            }
        }
        public string Username {
            get {
                return (string)GetValue(nameof(Username));
            }
        }
        public int UrgencyId {
            get {
                return Convert.ToInt32(GetValue(nameof(UrgencyId)));
            }
        }
        public int OriginatorId {
            get {
                return Convert.ToInt32(GetValue(nameof(OriginatorId)));
            }
        }
        public string OriginatorName {
            get {
                return (string)GetValue(nameof(OriginatorName));
            }
        }
        public int OriginatorRoleId {
            get {
                return Convert.ToInt32(GetValue(nameof(OriginatorRoleId)));
            }
        }
        public string OriginatorRoleName {
            get {
                return (string)GetValue(nameof(OriginatorRoleName));
            }
        }

        /// <summary>
        /// Matches names with ==, so case must agree: RoutingId does not find routingId. When names
        /// repeat, the first match wins.
        /// </summary>
        private object GetValue(string name) {
            var matchQueryParam = queryParams.FirstOrDefault(q => q.Name == name);
            if (matchQueryParam != null) {
                // A null value is replaced by a default for its type. For example, Type Long with
                // a null value returns 0, so RoutingId reads 0. Types not listed fall through and
                // return null.
                if (matchQueryParam.Value == null) {
                    switch (matchQueryParam.Type) {
                        case DataType.Text:
                            return string.Empty;
                        case DataType.DateTime:
                            return DateTime.MinValue;
                        case DataType.Integer:
                        case DataType.Decimal:
                        case DataType.Long:
                            // Returns a boxed int 0 for all three numeric types; the Convert calls
                            // in the getters turn it into the width they need.
                            return 0;
                        case DataType.YesNo:
                            return false;
                    }
                }
                return matchQueryParam.Value;
            }
            return null;
        }

        private readonly List<QueryParameter> queryParams;
    }
}
