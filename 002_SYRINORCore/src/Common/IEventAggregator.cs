/*
 * Publish/subscribe contract keyed by event type, where Subscribe returns a disposable handle.
 */
using System;

namespace SYRINOR.Core.Common
{
    public interface IEventAggregator : IDisposable
    {
        IServiceProvider ServiceProvider { get; set; }
        IDisposable Subscribe<T>(Action<T> action);

        void Publish<T>(T @event);
    }
}
