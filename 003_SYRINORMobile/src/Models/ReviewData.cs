namespace SYRINOR.Mobile.Models
{
    /// <summary>
    /// The sample caches that ReviewService writes in app-store review mode ("~" stands for a
    /// double quote). No sample data ships here.
    /// </summary>
    public static class ReviewData
    {
        public static class ReviewJsonData
        {
            public static string CacheData { get; } = "";
            public static string TransactionData { get; } = "";
        }
    }
}
