/*
 * Plain data holder pairing a display name with a link URL string.
 */
namespace SYBEZO.Core.ViewModels
{
    public class LicenseLink
    {
        public string Name { get; set; }
        public string LinkUrl { get; set; }

        public LicenseLink()
        {


        }

    }
}
