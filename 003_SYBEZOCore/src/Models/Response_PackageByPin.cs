/*
 * Carries two strings read from a response: the number of the opened locker and an error code.
 */
namespace SYBEZO.Core.Models
{
    public class Response_PackageByPin
    {
        public string OpenedLockerNumber { get; set; }

        public string ErrorCode { get; set; }
    }
}
