using System.Text.RegularExpressions;

namespace SYBEZO.Core.Helpers
{
    public static class UtilityHelper
    {
        /// <summary>
        /// True for text of the form name@domain.tld; empty text is valid only when allowEmpty.
        /// </summary>
        public static bool IsEmailValid(string email, bool allowEmpty)
        {
            if (string.IsNullOrEmpty(email))
                return allowEmpty;

            return Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
