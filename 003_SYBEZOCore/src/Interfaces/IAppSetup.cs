using SYBEZO.Core.Models;

namespace SYBEZO.Core.Interfaces
{
    public interface IAppSetup
    {
        string ApiBaseUrl { get; }
        ApplicationKey AppKey { get; }
        /// <summary>
        /// The relative address stored under apiUrl in the app's URL table (an ApiUrl ordinal).
        /// </summary>
        string GetUrl(int apiUrl);
    }
}
