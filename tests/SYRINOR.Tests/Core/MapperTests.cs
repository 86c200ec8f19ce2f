using System.Linq;
using SYRINOR.Core.Mappers;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Workflow;
using Xunit;

namespace SYRINOR.Tests.Core
{
    public class MapperTests
    {
        static TransactionTable Table() => new TransactionTable
        {
            TransactionTableId = 7, TransactionTableName = "Orders", SchemaName = "dbo", SourceId = 3,
            TransactionFields = new[] { new TransactionField { TransactionFieldId = 11, TransactionFieldName = "Qty", DataTypeId = 2, Precision = 4 }, null }
        };

        [Fact]
        public void CreateRequestDescribesANewTable()
        {
            var request = Table().MapToCreateRequest();
            Assert.Equal(("Orders", "dbo", 3, false), (request.TransactionTableName, request.SchemaName, request.SourceId, request.Imported));
            var fields = request.TransactionFields.ToList();
            Assert.Equal(("Qty", 2, 4), (fields[0].TransactionFieldName, fields[0].DataTypeId, fields[0].Precision));
            Assert.Null(fields[1]);
            Assert.Null(Table().MapToCreateRequest(tableOnly: true).TransactionFields);
            Assert.Equal(0, request.MapToModel().TransactionTableId);
        }

        [Fact]
        public void UpdateRequestKeepsTheIds()
        {
            var request = Table().MapToUpdateRequest();
            Assert.Equal(7, request.TransactionTableId);
            Assert.Equal(11, request.TransactionFields.First().TransactionFieldId);
            Assert.Equal(11, request.TransactionFields.MapToModel().First().TransactionFieldId);
        }

        [Fact]
        public void SourceTablesMapToResponsesAndNullStaysNull()
        {
            var responses = new[] { new SourceTable { SchemaName = "dbo", TableName = "T" }, null }.MapToResponse().ToList();
            Assert.Equal(("dbo", "T"), (responses[0].SchemaName, responses[0].TableName));
            Assert.Null(responses[1]);
            Assert.Empty(((SourceTable[])null).MapToResponse());
        }
    }
}
