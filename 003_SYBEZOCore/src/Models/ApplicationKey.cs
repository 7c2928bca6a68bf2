/*
 * The API key and secret pair returned by IAppSetup.AppKey.
 */
namespace SYBEZO.Core.Models
{
    public class ApplicationKey
    {
        public string ApiKey { get; set; }
        public string ApiSecret { get; set; }
    }
}
