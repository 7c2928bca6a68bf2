/*
 * Holds the settings deserialized from the configuration JSON, here just a base URL.
 */
namespace SYBEZO.Core.Configuration
{
    public class Config
    {
        public string BaseUrl { get; set; }
    }
}
