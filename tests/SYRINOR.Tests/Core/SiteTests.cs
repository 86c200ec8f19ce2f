using System.Linq;
using SYRINOR.Core.DTO.Elasticsearch;
using Xunit;

namespace SYRINOR.Tests.Core
{
    public class SiteTests
    {
        [Fact]
        public void ControlSitesKeepsTheNumericEntriesAndIgnoresEmpty()
        {
            var site = new Site { ControlSites = "1,x,\r\n3" };
            Assert.Equal(new[] { 1, 3 }, site.Sites.Select(s => s.SiteId));
            site.ControlSites = "";
            Assert.Equal("1,x,3", site.ControlSites);
        }
    }
}
