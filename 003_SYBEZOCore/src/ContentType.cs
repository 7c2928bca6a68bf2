namespace SYBEZO.Core
{
    public enum ContentType
    {
        /// <summary>
        /// Values are explicit and not in declaration order, so keep each number when editing.
        /// </summary>
        ContactUs = 34,
        TermsOfUse = 32,
        Help = 33,
        CompanyLogo = 36,
        ThemeColor = 37,       
        MenuColor = 38,
        FontColor = 39,
        /// <summary>
        /// The sidebar's background, which is the theme colour, so it shares ThemeColor's number.
        /// </summary>
        SideBarColor64Background = 37,
    }
}
