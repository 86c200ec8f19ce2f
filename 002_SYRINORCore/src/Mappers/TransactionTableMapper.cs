/*
 * Converts transaction tables and their fields in both directions between the workflow model and
 * the create and update request objects. Each table-level method copies its scalar values and
 * hands the field collection to a sequence overload. That overload maps every element through the
 * matching single-field overload. A null single input comes back as null, and a null or empty
 * sequence comes back as an empty sequence. Sequence results are lazy, so fields are mapped only
 * when the caller enumerates them.
 */
using SYRINOR.Core.DTO.TransactionTable;
using SYRINOR.Core.Models.Workflow;
using System.Collections.Generic;
using System.Linq;

namespace SYRINOR.Core.Mappers
{
    public static class TransactionTableMapper
    {
        /// <summary>
        /// Imported is always set to false and TransactionTableId is not copied. With tableOnly
        /// true, TransactionFields keeps the request's default instead of being mapped.
        /// </summary>
        public static TransactionTableCreateRequest MapToCreateRequest(
            this TransactionTable table, bool tableOnly = false)
        {
            if (table == null)
            {
                return null;
            }

            var createRequest = new TransactionTableCreateRequest
            {
                TransactionTableName = table.TransactionTableName,
                SchemaName = table.SchemaName,
                ColumnTypeId = table.ColumnTypeId,
                Imported = false,
                SourceId = table.SourceId,
                TransactionTypeId = table.TransactionTypeId
            };

            // With the default tableOnly of false, a table holding three fields, one of them null,
            // gives three field entries, one of them null.
            if (!tableOnly)
            {
                createRequest.TransactionFields = table.TransactionFields.MapToCreateRequest();
            }

            return createRequest;
        }

        /// <summary>
        /// Any() and the foreach each start their own pass over the source. Nothing runs until the
        /// result is enumerated, so changes made to the source before then show up in the mapped
        /// output.
        /// </summary>
        public static IEnumerable<TransactionFieldCreateRequest> MapToCreateRequest(
            this IEnumerable<TransactionField> fields)
        {
            if (fields == null || !fields.Any())
            {
                yield break;
            }

            foreach (var field in fields)
            {
                yield return field.MapToCreateRequest();
            }
        }

        /// <summary>
        /// Copies the name, data type, searchable flag and size settings but leaves out
        /// TransactionFieldId, unlike the update mapping below.
        /// </summary>
        public static TransactionFieldCreateRequest MapToCreateRequest(this TransactionField field)
        {
            if (field == null)
            {
                return null;
            }

            return new TransactionFieldCreateRequest
            {
                TransactionFieldName = field.TransactionFieldName,
                DataTypeId = field.DataTypeId,
                IsSearchable = field.IsSearchable,
                MaxLength = field.MaxLength,
                Precision = field.Precision,
                Scale = field.Scale
            };
        }

        /// <summary>
        /// Reverse of the create mapping. TransactionTableId is not set, so the rebuilt model keeps
        /// its default id. A null field list in the request becomes an empty sequence, not null.
        /// </summary>
        public static TransactionTable MapToModel(this TransactionTableCreateRequest table)
        {
            if (table == null)
            {
                return null;
            }

            return new TransactionTable
            {
                TransactionTableName = table.TransactionTableName,
                SchemaName = table.SchemaName,
                ColumnTypeId = table.ColumnTypeId,
                SourceId = table.SourceId,
                TransactionTypeId = table.TransactionTypeId,
                TransactionFields = table.TransactionFields.MapToModel()
            };
        }

        public static IEnumerable<TransactionField> MapToModel(this IEnumerable<TransactionFieldCreateRequest> fields)
        {
            if (fields == null || !fields.Any())
            {
                yield break;
            }
            foreach (var field in fields)
            {
                yield return field.MapToModel();
            }
        }

        /// <summary>
        /// Field ids keep their default because only descriptive values are taken from the create
        /// request.
        /// </summary>
        public static TransactionField MapToModel(this TransactionFieldCreateRequest field)
        {
            if (field == null)
            {
                return null;
            }

            return new TransactionField
            {
                TransactionFieldName = field.TransactionFieldName,
                DataTypeId = field.DataTypeId,
                IsSearchable = field.IsSearchable,
                MaxLength = field.MaxLength,
                Precision = field.Precision,
                Scale = field.Scale
            };
        }

        /// <summary>
        /// An update request carries only the table id and its fields. Name, schema, column type,
        /// source and transaction type are not copied into it.
        /// </summary>
        public static TransactionTableUpdateRequest MapToUpdateRequest(this TransactionTable table)
        {
            if (table == null)
            {
                return null;
            }

            return new TransactionTableUpdateRequest
            {
                TransactionTableId = table.TransactionTableId,
                TransactionFields = table.TransactionFields.MapToUpdateRequest()
            };
        }

        public static IEnumerable<TransactionFieldUpdateRequest> MapToUpdateRequest(
            this IEnumerable<TransactionField> fields)
        {
            if (fields == null || !fields.Any())
            {
                yield break;
            }

            foreach (var field in fields)
            {
                yield return field.MapToUpdateRequest();
            }
        }

        /// <summary>
        /// Unlike the create mapping, TransactionFieldId is copied, so each request keeps the
        /// field's id.
        /// </summary>
        public static TransactionFieldUpdateRequest MapToUpdateRequest(this TransactionField field)
        {
            if (field == null)
            {
                return null;
            }

            return new TransactionFieldUpdateRequest
            {
                TransactionFieldId = field.TransactionFieldId,
                TransactionFieldName = field.TransactionFieldName,
                DataTypeId = field.DataTypeId,
                IsSearchable = field.IsSearchable,
                MaxLength = field.MaxLength,
                Precision = field.Precision,
                Scale = field.Scale
            };
        }

        /// <summary>
        /// The compiler picks this overload over the create-request one by element type. Field ids
        /// pass through, so models rebuilt from an update keep their ids.
        /// </summary>
        public static IEnumerable<TransactionField> MapToModel(this IEnumerable<TransactionFieldUpdateRequest> fields)
        {
            if (fields == null || !fields.Any())
            {
                yield break;
            }
            foreach (var field in fields)
            {
                yield return field.MapToModel();
            }
        }

        /// <summary>
        /// Returns null for a null request, so a null element in the sequence above stays null.
        /// </summary>
        public static TransactionField MapToModel(this TransactionFieldUpdateRequest field)
        {
            if (field == null)
            {
                return null;
            }

            return new TransactionField
            {
                TransactionFieldId = field.TransactionFieldId,
                TransactionFieldName = field.TransactionFieldName,
                DataTypeId = field.DataTypeId,
                IsSearchable = field.IsSearchable,
                MaxLength = field.MaxLength,
                Precision = field.Precision,
                Scale = field.Scale
            };
        }
    }
}
