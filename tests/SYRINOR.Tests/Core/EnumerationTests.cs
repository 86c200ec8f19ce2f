using System;
using SYRINOR.Core.Enums;
using SYRINOR.Core.Models;
using Xunit;

namespace SYRINOR.Tests.Core
{
    public class EnumerationTests
    {
        [Fact]
        public void FromValueFindsTheStaticInstanceOrThrows()
        {
            Assert.Same(NotificationStatus.Read, Enumeration.FromValue<NotificationStatus>(5));
            Assert.Throws<InvalidOperationException>(() => Enumeration.FromValue<AreaEnum>(20));
        }

        [Fact]
        public void EventResolvesItsTypesOnlyForPositiveIds()
        {
            var ev = new Event { EventTriggerTypeId = 2 };
            Assert.Same(EventTriggerType.Schedule, ev.EventTriggerType);
            Assert.Null(ev.EventType);
        }
    }
}
