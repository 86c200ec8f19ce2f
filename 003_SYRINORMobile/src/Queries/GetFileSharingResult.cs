/*
 * Writes arbitrary data as JSON into the app cache and opens the platform share sheet for it,
 * exposing the outcome as a Task-based query. Handle creates a TaskCompletionSource held in a
 * field, starts the fire-and-forget share and awaits that source. The share completes it on
 * success or failure. An OnResume message handler forces completion if the share has not finished
 * about three seconds after the app resumes.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SYRINOR.Mobile.Helpers;
using SYRINOR.Mobile.Utils;
using CSharpFunctionalExtensions;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SYRINOR.Mobile.Queries
{
    public class GetFileSharingResult : IQuery<bool>
    {
        public GetFileSharingResult(string fileName, object data)
        {
            FileName = fileName;
            Data = data;
        }

        public string FileName { get; set; }
        public object Data { get; set; }

        internal sealed class GetFileSharingResultHandler : IQueryHandler<GetFileSharingResult, bool>
        {
            public GetFileSharingResultHandler()
            {
                MessagingCenter.Subscribe<object, string>(this, StaticValues.OnResume, async (sender, result) =>
                {
                    if (taskCompletionSource != null)
                    {
                        // Polls every 100 ms; after 30 checks (about 3 s) it completes the current
                        // source with true, which releases the await in Handle.
                        int count = 0;
                        do
                        {
                            await MainPageHelper.Wait(100);
                            count++;
                            if (count == 30)
                            {
                                taskCompletionSource.TrySetResult(true);
                                break;
                            }
                        }
                        while (!taskCompletionSource.Task.IsCompleted);
                    }
                });
            }

            private TaskCompletionSource<bool> taskCompletionSource { get; set; }

            public async Task<Result<bool>> Handle(GetFileSharingResult query)
            {
                taskCompletionSource = new TaskCompletionSource<bool>();
                ShareFileAsync(query);
                // The awaited bool becomes the Result value. An exception set by ShareFileAsync is
                // rethrown here instead of becoming a failed Result.
                return await taskCompletionSource.Task;
            }

            async void ShareFileAsync(GetFileSharingResult query)
            {
                try
                {
                    // The file is named <FileName>.json in the cache directory and is overwritten
                    // if it already exists.
                    string path = Path.Combine(FileSystem.CacheDirectory, $"{query.FileName}.json");
                    File.WriteAllText(path, JsonConvert.SerializeObject(query.Data));

                    await Share.RequestAsync(new ShareFileRequest
                    {
                        Title = query.FileName ?? "",
                        File = new ShareFile(path)
                    });

                    taskCompletionSource.TrySetResult(true);
                }
                catch (Exception ex)
                {
                    taskCompletionSource.TrySetException(ex);
                }
            }
        }
    }
}
