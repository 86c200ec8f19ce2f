/*
 * Shares objects as files through a query handler, which is resolved from App's service container
 * when the service is constructed. Error reports go to the handler without a prompt. Any other
 * name is shared only in developer mode, and only after the user taps Yes.
 */
using SYRINOR.Mobile.Queries;
using SYRINOR.Mobile.Services.Interfaces;
using SYRINOR.Mobile.Utils;
using System;
using System.Threading.Tasks;
using SYRINOR.Mobile.Helpers;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Services
{
    public class FileSharingService : IFileSharingService
    {
        public FileSharingService()
        {
            GetFileSharingResult = App.GetService<IQueryHandler<GetFileSharingResult, bool>>();
        }
        private IQueryHandler<GetFileSharingResult, bool> GetFileSharingResult { get; set; }
        public async Task ShareFileAsync(string fileName, object data)
        {
            if (fileName == "ErrorReport")
            {
                var result = await GetFileSharingResult.Handle(new GetFileSharingResult(fileName, data));
            }

            if (StaticValues.DeveloperMode
                && fileName != "ErrorReport")
            {
                // Title first, then cancel "No" and destruction "Yes"; any other result, such as
                // dismissing the sheet, shares nothing.
                var @in = await Application.Current.MainPage.DisplayActionSheet("Share " + fileName, "No", "Yes");
                if (@in == "Yes")
                {
                    var result = await GetFileSharingResult.Handle(new GetFileSharingResult(fileName, data));
                }
            }
        }

        public async Task ShareFileAsync(object data)
        {
            try
            {
                // The runtime type name becomes the file name, so an object whose type is named
                // ErrorReport skips the prompt. Null data and errors from the inner call are only
                // written to the console.
                var filename = data.GetType().Name;
                if (!string.IsNullOrEmpty(filename))
                {
                    await ShareFileAsync(filename, data);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message ?? "");
            }
        }
    }
}
