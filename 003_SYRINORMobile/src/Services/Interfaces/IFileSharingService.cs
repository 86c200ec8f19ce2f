/*
 * Contract for sharing data as a file, either with a given file name or without one.
 */
using System.Threading.Tasks;

namespace SYRINOR.Mobile.Services.Interfaces
{
    public interface IFileSharingService
    {
        Task ShareFileAsync(string fileName, object data);
        Task ShareFileAsync(object data);
    }
}
