/*
 * Adds an optional last-update time and updater id to ModelBase; both stay null until set.
 */
using System;
using SYRINOR.Core.Interfaces;

namespace SYRINOR.Core.Common
{
    public abstract class ModelAuditBase<TId> : ModelBase<TId>
    {
        public DateTime? WhenUpdated { get; set; }

        /// <summary>
        /// Stores the WhoUpdated.
        /// </summary>
        public int? WhoUpdated { get; set; }
    }
}
