/*
 * Base class for the logic classes. Its constructor resolves each service once and exposes the
 * services as properties to subclasses: most come from App.GetService, and the permission and
 * popup services come from Xamarin's DependencyService. It also tries to pick up the application's
 * MainPage. Subclasses that need MainPage either wait for it or fill it in themselves.
 */
using SYRINOR.Mobile.Services;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Views;
using Controls.Interfaces;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Logic
{
    public class LogicBase
    {
        /// <summary>
        /// This has a setter so subclasses can assign the page when the constructor did not find
        /// it.
        /// </summary>
        public MainPage MainPage { get; set; }
        public IFileStoreService FileStoreService { get; }
        public IRoutingService RoutingService { get; }
        public ITransactionService TransactionService { get; }
        public ICacheService CacheService { get; }
        public ILanguageService LanguageService { get; }
        public IAccountService AccountService { get; }
        public IQueryService QueryService { get; }
        public IReportService ReportService { get; }
        public ILocationService LocationService { get; }
        public IInformationService InformationService { get; }
        public IFileSharingService FileSharingService { get; }
        public IFormService FormService { get; }
        public IPermissions PermissionService { get; set; }
        public ISecurityGroupService SecurityGroupService { get; set; }
        public IPopups PopupService { get; }
        public IReviewService ReviewService { get; }
		public ISiteService SiteService { get; }

		public LogicBase()
        {
            AccountService = App.GetService<IAccountService>();
            CacheService = App.GetService<ICacheService>();
            FileSharingService = App.GetService<IFileSharingService>();
            FileStoreService = App.GetService<IFileStoreService>();
            InformationService = App.GetService<IInformationService>();
            LanguageService = App.GetService<ILanguageService>();
            LocationService = App.GetService<ILocationService>();
            QueryService = App.GetService<IQueryService>();
            ReportService = App.GetService<IReportService>();
            RoutingService = App.GetService<IRoutingService>();
            TransactionService = App.GetService<ITransactionService>();
            FormService = App.GetService<IFormService>();
            PermissionService = DependencyService.Get<IPermissions>();
            SecurityGroupService = App.GetService<ISecurityGroupService>();
            PopupService = DependencyService.Get<IPopups>();
            ReviewService = App.GetService<IReviewService>();
			SiteService = App.GetService<ISiteService>();
			// This call is not awaited. Everything before its first await runs now, so MainPage is
			// already set, or left null, when the constructor returns. Any exception it throws,
			// for example when the application has no main page yet, stays in the returned task
			// and does not reach the caller.
			InitializeBaseLogic();
        }

        /// <summary>
        /// In effect the loop runs at most once. If the current page is a MainPage, it is assigned,
        /// and after the wait the loop condition is false. Otherwise the loop breaks right away and
        /// MainPage stays null.
        /// </summary>
        private async Task InitializeBaseLogic()
        {
            while (MainPage == null)
            {
                if (Xamarin.Forms.Application.Current.MainPage.GetType() != typeof(MainPage))
                {
                    break;
                }

                MainPage = (MainPage)Xamarin.Forms.Application.Current.MainPage;
                await SYRINOR.Mobile.Helpers.MainPageHelper.Wait(250);
            }
        }
    }
}
