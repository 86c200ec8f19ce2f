/*
 * Pins two parsing helpers of RegexHelper: reading the form and transaction ids out of a
 * transaction link, and collecting the distinct field ids and global parameter names in a formula.
 */
using SYRINOR.Mobile.Helpers;
using Xunit;

namespace SYRINOR.Tests.Mobile
{
    public class RegexHelperTests
    {
        /// <summary>
        /// Ids are read in a fixed order. A link with the transaction id before the form id yields
        /// (0, 0), and a missing transaction id yields 0 for that id.
        /// </summary>
        [Theory]
        [InlineData("http://127.0.0.1:5080/setup/transaction/view?paramFormId=3&paramTransactionId=17", 3, 17)]
        [InlineData("https://setup/transaction/view?paramFormId=5", 5, 0)]
        [InlineData("https://setup/transaction/view?paramTransactionId=17&paramFormId=3", 0, 0)]
        public void TransactionLinksGiveTheFormIdFirstAndTheTransactionIdSecond(string link, int formId, int transactionId)
        {
            Assert.Equal((formId, transactionId), RegexHelper.GetTransactionIds(link));
        }

        [Fact]
        public void FormulasNameEachFieldAndGlobalOnce()
        {
            var formula = "{|Field:10022|} * {|Field:10023|} + {|Field:10022|} * {|Global:Bonus|}";

            // 10022 appears twice but is returned once, in order of first appearance. Underscores
            // stay in global names, and text without field markers gives no ids.
            Assert.Equal(new[] { 10022, 10023 }, RegexHelper.GetIdsInRegex(formula));
            Assert.Equal(new[] { "Bonus" }, RegexHelper.GetGlobalParamValuesInRegex(formula));
            Assert.Equal(new[] { "Bonus_Rate" }, RegexHelper.GetGlobalParamValuesInRegex("{|Field:10022|} * {|Global:Bonus_Rate|}"));
            Assert.Empty(RegexHelper.GetIdsInRegex("https://intranet.example/expense-policy"));
        }
    }
}
