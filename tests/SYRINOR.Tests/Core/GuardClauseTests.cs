using System;
using System.Collections.Generic;
using SYRINOR.Core.GuardClauses;
using Xunit;

namespace SYRINOR.Tests.Core
{
    public class GuardClauseTests
    {
        [Fact]
        public void NullChecksRaiseNullBeforeEmpty()
        {
            Assert.Throws<ArgumentNullException>(() => Guard.Against.NullOrWhiteSpace(null, "name"));
            var empty = Assert.Throws<ArgumentException>(() => Guard.Against.NullOrEmpty("", "name"));
            Assert.IsNotType<ArgumentNullException>(empty);
            Assert.Equal("name", empty.ParamName);
            Assert.Throws<ArgumentException>(() => Guard.Against.NullOrWhiteSpace("  ", "name"));
            Assert.Throws<ArgumentException>(() => Guard.Against.NullOrEmpty(new List<int>(), "list"));
            Guard.Against.NullOrWhiteSpace("x", "name");
        }

        [Fact]
        public void NumberChecksRejectTheirRange()
        {
            Guard.Against.Negative(0, "n");
            Assert.Throws<ArgumentException>(() => Guard.Against.Negative(-1L, "n"));
            Assert.Throws<ArgumentException>(() => Guard.Against.NegativeOrZero(0m, "n"));
            Assert.Throws<ArgumentException>(() => Guard.Against.Zero(0.0, "n"));
            Guard.Against.Zero(double.NaN, "n");
        }

        [Fact]
        public void DefaultRejectsTheTypesDefaultValue()
        {
            var ex = Assert.Throws<ArgumentException>(() => Guard.Against.Default(0, "id"));
            Assert.Contains("[id]", ex.Message);
            Guard.Against.Default(1, "id");
        }
    }
}
