/*
 * Converts source table models into responses that carry only the schema and table name. The
 * sequence overload maps each item lazily through the single-item overload, which returns null for
 * a null table.
 */
using SYRINOR.Core.DTO.TransactionTable;
using SYRINOR.Core.Models;
using System.Collections.Generic;
using System.Linq;

namespace SYRINOR.Core.Mappers
{
    public static class SourceTableMapper
    {
        public static SourceTableResponse MapToResponse(this SourceTable table)
        {
            if (table == null)
            {
                return null;
            }

            return new SourceTableResponse
            {
                SchemaName = table.SchemaName,
                TableName = table.TableName
            };
        }

        public static IEnumerable<SourceTableResponse> MapToResponse(this IEnumerable<SourceTable> tables)
        {
            // Null or empty input gives an empty sequence, while a null element gives a null
            // response rather than being skipped.
            if (tables == null || !tables.Any())
            {
                yield break;
            }
            foreach (var table in tables)
            {
                yield return table.MapToResponse();
            }
        }
    }
}
