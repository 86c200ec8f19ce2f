/*
 * Registers a device: its type, names, token, registration time, browser, operating system and a
 * latitude and longitude position, along with the users linked to it.
 */
using SYRINOR.Core.Common;
using SYRINOR.Core.Models.Global;
using System;
using System.Collections.Generic;

namespace SYRINOR.Core.Models
{
    public class Device : ModelAuditBase<int>
    {
        public override int Id {
            get {
                return DeviceId;
            }
            set {
                DeviceId = value;
            }
        }
        public int DeviceId { get; set; }
        public int DeviceTypeId { get; set; }
        public string DeviceName { get; set; }
        public string FriendlyName { get; set; }
        public string DeviceToken { get; set; }
        public DateTime RegisteredDate { get; set; }
        public string Browser { get; set; }
        public string Os { get; set; }
        /// <summary>
        /// Coordinates are decimals, which default to 0 when unset, so an unset position reads as
        /// 0, 0.
        /// </summary>
        public decimal Lat { get; set; }
        public decimal Lng { get; set; }

        public virtual DeviceType DeviceType { get; set; }
        /// <summary>
        /// Links to users through UserDevice records; this is null until assigned.
        /// </summary>
        public virtual IEnumerable<UserDevice> UserDeviceList { get; set; }
    }
}
