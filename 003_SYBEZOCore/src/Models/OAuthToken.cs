using System;

namespace SYBEZO.Core.Models
{
    /// <summary>
    /// Stored as JSON in the user preferences. A token is used only when IsActuallyValid is true.
    /// </summary>
    public class OAuthToken
    {
        public string AccessToken { get; set; }
        public DateTime Expires { get; set; }
        public bool IsActuallyValid { get; set; }
    }
}
