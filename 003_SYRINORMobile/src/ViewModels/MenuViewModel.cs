/*
 * Builds and drives the side menu. The constructor fills the header texts and the height, builds
 * the item list and rebuilds it whenever a "MobileMenuItemsViewModel" message arrives. Selection
 * through the SelectedNavigation binding or through SelectMenu goes to NavigateToPage.
 * NavigateToPage asks the main page to navigate by the item's NavigationPage key, then clears the
 * selection so the same item can be picked again. Item keys are either fixed page names or "T_"
 * and "R_" followed by an id.
 */
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Logic;
using SYRINOR.Mobile.Models;
using SYRINOR.Mobile.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SYRINOR.Core.Models;
using SYRINOR.Mobile.Services.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYRINOR.Mobile.ViewModels
{
    public class MenuViewModel : BaseViewModel
    {
        private Func<string, Task<string>> evaluateJavascript;
        /// <summary>
        /// Reads the cache in the constructor. Any failure, such as no tenant matching the user's
        /// TenantId, is only written to the console. A failure reading the tenant, name or page
        /// height still leaves the menu built and subscribed.
        /// </summary>
        public MenuViewModel()
        {
            this.EnableDeveloperModeCommand = new Command(this.EnableDeveloperMode);
            this.DeveloperModeLogic = new DeveloperModeLogic();
            try
            {
                this.CacheService = App.GetService<ICacheService>();
                try
                {
                    // Leaves 95 units below the main page height, so a page height of 800 gives
                    // 705.
                    this.HeightRequest = Application.Current.MainPage.Height - 95;
                    // Find returns null when no tenant has the user's TenantId, so reading
                    // TenantName throws. The catch below then also skips WelcomeNote, which is
                    // left unset.
                    this.TenantString = $"{ValueHelper.Translate(null, "tenant", "Tenant")}: {CacheService.CacheData.Tenants.Find(tenant => tenant.TenantId == CacheService.CacheData.User.TenantId).TenantName}";
                    this.WelcomeNote = $"{ValueHelper.Translate("navbar", "hello", "Hello")} {CacheService.CacheData.User.UserPersonal.FirstName}";
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }

                // Called directly with nulls because the handler ignores both arguments. If it
                // throws, the outer catch skips the subscription on the next line, and the menu is
                // never rebuilt by message.
                this.BuildSideMenu(null, null);
                MessagingCenter.Subscribe<object, object>(this, "MobileMenuItemsViewModel", BuildSideMenu);
            } catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
           
        }

        public List<MenuNavigationItem> NavigationItems
        {
            get
            {
                return navigationItems;
            }
            set
            {
                navigationItems = value;
                Changed("NavigationItems");

            }
        }
        public MenuNavigationItem SelectedNavigation
        {
            get
            {
                return selectedNavigation;
            }
            set
            {
                this.selectedNavigation = value;
                Changed("SelectedNavigation");
                // The null check stops the clear-out in NavigateToPage, which assigns null here,
                // from starting a second navigation.
                if (value != null)
                {
                    NavigateToPage(value);
                }                
            }
        }
        public Func<string, Task<string>> EvaluateJavascript
        {
            get
            {
                return this.evaluateJavascript;
            }
            set
            {
                this.evaluateJavascript = value;
            }
        }

        public string WelcomeNote
        {
            get
            {
                return welcomeNote;
            }
            set
            {
                welcomeNote = value;
                Changed("WelcomeNote");

            }
        }

        public string TenantString
        {
            get
            {
                return tenantString;
            }
            set
            {
                tenantString = value;
                Changed("TenantString");

            }
        }

        public double HeightRequest
        {
            get
            {
                return heightRequest;
            }
            set
            {
                heightRequest = value;
                Changed("HeightRequest");
            }
        }
        public WebView WebView { get; set; }
        public DeveloperModeLogic DeveloperModeLogic { get; set; }

        private MenuNavigationItem selectedNavigation { get; set; }

        private string welcomeNote { get; set; }
        private string tenantString { get; set; }
        private List<MenuNavigationItem> navigationItems { get; set; }
        private ICacheService CacheService { get; }
        private double heightRequest { get; set; }
        public Command EnableDeveloperModeCommand { get; }

        public async void NavigateToPage(MenuNavigationItem navigationSelected)
        {
            if (navigationSelected != null)
            {

                // Keys containing an underscore, which are the T_ and R_ entries built in
                // BuildSideMenu, get no loading flag. All other items show it until navigation
                // returns.
                if (!navigationSelected.NavigationPage.Contains("_"))
                {
                    navigationSelected.IsLoading = true;
                }
                // Requires the application's MainPage to be the MainPage type. Otherwise the cast
                // throws inside this async void method and the flag and selection are not reset.
                await ((MainPage)Application.Current.MainPage).NavigateFromMenu(navigationSelected.NavigationPage);
                navigationSelected.IsLoading = false;
                SelectedNavigation = null;
            }
            
        }

        public void SelectMenu(string param)
        {
            // Matches the key exactly, for example "SettingsPage" or "T_12". No match does
            // nothing, and a null NavigationItems list would throw.
            var navigationItem = this.NavigationItems.Find(x => x.NavigationPage == param);
            if (navigationItem != null)
            {
                this.NavigateToPage(navigationItem);
            }
           
        }

        private void EnableDeveloperMode(object obj)
        {
            this.DeveloperModeLogic.EnableDeveloperMode();
        }

        private void BuildSideMenu(object arg, object obj)
        {
            // The items below pick these titles by index, from 0 for Home to 9 for Logout, so
            // adding or reordering entries here must keep those indices aligned.
            List<string> tmpstrings = new List<string>();

            tmpstrings.Add(ValueHelper.Translate(null, "home", AppResources.menu_Home));
            tmpstrings.Add(ValueHelper.Translate("navbar", "editProfile", AppResources.menu_Profile));
            tmpstrings.Add("New - " + ValueHelper.Translate(null, "transactions", AppResources.menu_NewTransaction));
            tmpstrings.Add("New - " + ValueHelper.Translate(null, "workflows", AppResources.menu_NewWorkflow));
            tmpstrings.Add("Inbox - " + ValueHelper.Translate(null, "transactions", AppResources.menu_InboxTransaction));
            tmpstrings.Add("Inbox - " + ValueHelper.Translate(null, "workflows", AppResources.menu_InboxWorkflow));

            tmpstrings.Add(ValueHelper.Translate("navbar", "settings", AppResources.menu_Settings));
            tmpstrings.Add(ValueHelper.Translate("navbar", "changeTenant", AppResources.menu_SwitchTenant));
            tmpstrings.Add(ValueHelper.Translate("navbar", "about", "About"));
            tmpstrings.Add(ValueHelper.Translate("navbar", "logout", AppResources.menu_Logout));

            List<MenuNavigationItem> tmp = new List<MenuNavigationItem>();
            tmp.Add(new MenuNavigationItem()
            {
                Title = tmpstrings[0],
                ImageSource = "menu_Home.png",
                NavigationPage = "LandingPage"
            });
            tmp.Add(new MenuNavigationItem()
            {
                Title = tmpstrings[1],
                ImageSource = "menu_Profile.png",
                NavigationPage = "ProfilePage"
            });

            

            // The new-transaction entry is left out when the cached menu setting hides it, while
            // the per-form entries below are still added.
            if (!CacheService.CacheData.MobileMenuItemsViewModel.MobileMenuSetting.HideNewTransactions)
            {
                tmp.Add(new MenuNavigationItem()
                {
                    Title = tmpstrings[2],
                    ImageSource = "new_Transactions.png",
                    NavigationPage = "NewTransactionPage"
                });
            }

            // Each cached item with a FormId above zero becomes an entry keyed "T_" plus the id,
            // so FormId 12 gives "T_12". An item that also has a RoutingId above zero appears
            // again in the workflow list.
            foreach (var i in CacheService.CacheData.MobileMenuItemsViewModel.MobileMenuItems.Where(x => x.FormId > 0))
            {
                tmp.Add(new MenuNavigationItem()
                {
                    Title = i.Name + " - " + i.Description,
                    ImageSource = "mobileMenu_Transactions.png",
                    NavigationPage = $"T_{i.FormId}"
                });
            }


            if (!CacheService.CacheData.MobileMenuItemsViewModel.MobileMenuSetting.HideNewWorkflows)
            {
                tmp.Add(new MenuNavigationItem()
                {
                    Title = tmpstrings[3],
                    ImageSource = "new_Workflows.png",
                    NavigationPage = "NewWorkflowPage"
                });
            }


            // Each item with a RoutingId above zero is keyed "R_" plus the id, so RoutingId 7
            // gives "R_7".
            foreach (var i in CacheService.CacheData.MobileMenuItemsViewModel.MobileMenuItems.Where(x => x.RoutingId > 0))
            {
                tmp.Add(new MenuNavigationItem()
                {
                    Title = i.Name + " - " + i.Description,
                    ImageSource = "mobileMenu_Workflows.png",
                    NavigationPage = $"R_{i.RoutingId}"
                });
            }
           
            tmp.Add(new MenuNavigationItem()
            {
                Title = tmpstrings[4],
                ImageSource = "design_Notifications.png",
                NavigationPage = "TransactionInboxPage"
            });
            tmp.Add(new MenuNavigationItem()
            {
                Title = tmpstrings[5],
                ImageSource = "menu_Inbox.png",
                NavigationPage = "WorkflowInboxPage"
            });
            tmp.Add(new MenuNavigationItem()
            {
                Title = tmpstrings[6],
                ImageSource = "menu_Settings.png",
                NavigationPage = "SettingsPage"
            });
            // Switch tenant is left out when StaticValues.InReview is set, and logout below
            // follows the same rule.
            if (!StaticValues.InReview)
            {
                tmp.Add(new MenuNavigationItem()
                {
                    Title = tmpstrings[7],
                    ImageSource = "menu_ChangeTenant.png",
                    NavigationPage = "SwitchTenant"
                });
            }
            tmp.Add(new MenuNavigationItem()
            {
                Title = tmpstrings[8],
                ImageSource = "navbar_About.png",
                NavigationPage = "AboutPage"
            });
            if (!StaticValues.InReview)
            {
                tmp.Add(new MenuNavigationItem()
                {
                    Title = tmpstrings[9],
                    ImageSource = "menu_Logout.png",
                    NavigationPage = "Logout"
                });
            }

            // The finished list is assigned in one step, so bindings get a single NavigationItems
            // notification per rebuild.
            this.NavigationItems = tmp;
        }

    }
}
