// The rules a form rests on, run inside a signed-in app (field views need its services, cache and screen).
using System.Collections.Generic;
using System.Linq;
using SYRINOR.Core.DTO;
using SYRINOR.Core.Models;
using SYRINOR.Core.Models.Workflow;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using SYRINOR.Tests.Host;
using Xamarin.Forms;
using Xunit;

namespace SYRINOR.Tests.Mobile
{
    [Collection("Host")]
    public class FormRuleTests
    {
        readonly HostFixture fixture;

        public FormRuleTests(HostFixture fixture) => this.fixture = fixture;

        /// <summary>
        /// Builds a field that is never read-only and always visible, with an empty default.
        /// Required is a regex string, "true" or "false".
        /// </summary>
        static Field Field(long id, string name, int dataTypeId = 1, int controlTypeId = 1, string required = "false") => new Field
        {
            FieldId = id, FieldName = name, DataTypeId = dataTypeId, ControlTypeId = controlTypeId, RequiredRegex = required,
            ReadOnlyRegex = "false", VisibleRegex = "true", DefaultValue = string.Empty, InfoField = new InfoField(),
        };

        /// <summary>
        /// Makes a text box field view; a null value leaves the field at its empty default.
        /// </summary>
        static FieldView Text(long id, string name, string value = null, int dataTypeId = 1, int controlTypeId = 1, string required = "false")
        {
            var view = new ControlTypeCreator().CreateTextBoxView(Field(id, name, dataTypeId, controlTypeId, required));
            if (value != null)
                view.FieldObject.Value = value;
            return view;
        }

        [Fact]
        public void FormulasTakeFieldValuesAsJavaScriptLiterals()
        {
            var host = fixture.StartSignedIn("anna");
            var (fields, globals, usesGlobal) = host.Run(() =>
            {
                var check = new ControlTypeCreator().CreateCheckBoxView(Field(5, "Passed", 5, 6));
                // The check box holds the text "True".
                check.FieldObject.Value = "True";
                var form = new FormLogic
                {
                    GlobalParameters = new List<QueryParameter> { new QueryParameter { Name = "Bonus", Value = 5 } },
                    ObjectsInForm = new Dictionary<long, FieldView>
                    {
                        [1] = Text(1, "Amount", "12.5", 3, 2),
                        [2] = Text(2, "Count", null, 2, 2),
                        [3] = Text(3, "Name", "O'Brien \"x\""),
                        [4] = Text(4, "Day", "2024-07-15 10:00", 4, 3),
                        [5] = check,
                    },
                };
                // A global placeholder is replaced by the parameter's value, and the result flags
                // that a global was used.
                var global = CalculationHelper.GetValuedCalculationString("{|Global:Bonus|} * 2", form);
                return (CalculationHelper.GetValuedCalculationString("{|Field:1|} * {|Field:2|} + {|Field:3|} + {|Field:4|} + {|Field:5|}", form).CalculationString,
                    global.CalculationString, global.GlobalParameter);
            });

            Assert.Equal("12.5 * 0 + \"O\\u0027Brien \\u0022x\\u0022\" + \"2024-07-15T10:00\" + true", fields);
            Assert.Equal("5 * 2", globals);
            Assert.True(usesGlobal);
        }

        [Fact]
        public void QueriesTakeTheValuesOfTheFieldsTheyNameAndRefuseEmptyOnes()
        {
            var host = fixture.StartSignedIn("anna");
            var (parameters, cached, cityValid, columnQuery) = host.Run(() =>
            {
                var city = Text(7, "City");
                var query = new Query { QueryId = 51, QueryName = "Suppliers" };
                var globals = new List<QueryParameter> { new QueryParameter { Name = "UserId", Value = 1 }, new QueryParameter { Name = "TenantId", Value = 1 } };
                // Country adds its value. The empty City adds nothing and is marked invalid. The
                // field named UserId does not replace the global UserId, which keeps its value of
                // 1.
                var result = QueryHelper.AddFieldViewParameters(new QueryResult(globals, query),
                    new List<FieldView> { Text(6, "Country", "France"), city, Text(8, "UserId", "99") });
                var column = new ColumnParameter { ColumnParameterFields = new[] { new ColumnParameterField { FieldId = 7 } } };
                // The column names field 7, which is empty, so no query is produced and the result
                // is null.
                var columnResult = QueryHelper.AddColumnParameters(new QueryResult(globals, query), new[] { column }, new Dictionary<long, FieldView> { [7] = city });
                return (result.QueryRequest.QueryParameterList.Select(p => $"{p.Name}={p.Value}").ToList(), result.SaveQueryResult, city.FieldObject.IsValid, columnResult);
            });

            Assert.Equal(new[] { "UserId=1", "Country=France" }, parameters);
            // A query built with an empty field is not marked for saving.
            Assert.False(cached);
            Assert.False(cityValid);
            Assert.Null(columnQuery);
        }

        [Fact]
        public void AFormIsValidOnlyWhenItsRequiredFieldsAreFilledAndItsColumnRulesHold()
        {
            var host = fixture.StartSignedIn("anna");
            var (empty, filled, columnRefused) = host.Run(() =>
            {
                var description = Text(1, "Description", required: "true");
                var fields = new Dictionary<long, FieldView> { [1] = description, [2] = Text(2, "Note") };
                var noColumns = new Dictionary<int, ColumnParameterView>();
                // The required Description is empty, so the form is invalid.
                var emptyValid = ValidationHelper.ValidateFormObject(fields, noColumns);
                description.FieldObject.Value = "Lunch";
                // A column view with an empty rule list, added under 1001, makes the same filled
                // form invalid.
                var columns = new Dictionary<int, ColumnParameterView> { [1001] = new ColumnParameterView(new Frame(), new List<ColumnParameter>()) };
                return (emptyValid, ValidationHelper.ValidateFormObject(fields, noColumns), ValidationHelper.ValidateFormObject(fields, columns));
            });

            Assert.False(empty);
            Assert.True(filled);
            Assert.False(columnRefused);
        }

        [Fact]
        public void AColumnWithSeveralRulesIsValidOnlyWhenEachOfThemHolds()
        {
            var host = fixture.StartSignedIn("anna");
            ColumnParameter Rule(string behaviour) => new ColumnParameter
            {
                QueryId = 53, BehaviourRegex = behaviour, Query = new Query { QueryName = "Catalogue items" }, ColumnParameterFields = new List<ColumnParameterField>(),
            };
            // The column has two rules whose behaviour regexes are "false" and "true".
            var columns = new Dictionary<int, ColumnParameterView> { [1002] = new ColumnParameterView(new Frame(), new List<ColumnParameter> { Rule("false"), Rule("true") }) };

            // Validation runs on the host and is awaited synchronously; the result is read from
            // the column view.
            host.Run(() => ValidationHelper.ValidateColumns(columns, new Dictionary<long, FieldView>())).GetAwaiter().GetResult();

            Assert.False(columns[1002].IsValid);
        }
    }
}
