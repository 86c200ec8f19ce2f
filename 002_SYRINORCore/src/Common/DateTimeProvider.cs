/*
 * Returns the current UTC time through one shared, lazily created instance. When a
 * DateTimeProviderContext is active on the calling thread, its fixed time is returned instead of
 * the system clock.
 */
using System;

namespace SYRINOR.Core.Common
{
    public class DateTimeProvider
    {
        #region Static

        // ReSharper disable once InconsistentNaming
        private static readonly Lazy<DateTimeProvider> _lazyInstance = new Lazy<DateTimeProvider>(() => new DateTimeProvider());

        public static DateTimeProvider Instance => _lazyInstance.Value;
        #endregion

        private DateTimeProvider()
        {
        }

        private readonly Func<DateTime> _defaultCurrentFunction = () => DateTime.UtcNow;

        public DateTime GetUtcNow()
        {
            // The context is checked on every call, so a scope opened after this instance was
            // created still takes effect.
            if (DateTimeProviderContext.Current == null)
            {
                return _defaultCurrentFunction();
            }

            return DateTimeProviderContext.Current.ContextDateTimeUtcNow;
        }
    }
}
