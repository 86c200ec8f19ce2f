/*
 * Base for endpoint repos: the constructor writes the subclass's Extension into the settings, then
 * builds a RestService over that same settings object.
 */
using SYRINOR.APIClient.Services;
using SYRINOR.Core.DTO;

namespace SYRINOR.APIClient.Common
{
    public abstract class RepoBase
    {
        public abstract string Extension { get; }

        public RepoBase(RestApiSettings settings)
        {
            settings.Extension = Extension;
            RestService = new RestService(settings);
        }

        public RestService RestService { get; set; }
    }
}
