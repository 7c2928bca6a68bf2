/*
 * Models an account whose token may sit at top level or under Data.
 */
namespace SYBEZO.Core.Models
{
    public class Account
    {
        public string Token { get; set; }
        public AccountData Data { get; set; }
    }

    public class AccountData
    {
        public string Token { get; set; }
    }
}
