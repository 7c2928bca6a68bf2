namespace SYBEZO.Core.Helpers
{
    public static class LocatorService
    {
        /// <summary>
        /// Keys of the app's URL table (IAppSetup.GetUrl) for the sign-in and sign-up calls.
        /// </summary>
        public static class AppUrlKey
        {
            public const int Signin = (int)ApiUrl.Auth_Login;
            public const int PreSignin = (int)ApiUrl.Accounts_PreSignin;
            public const int SignUpRequest = (int)ApiUrl.Registrations_ValidateEmail;
            public const int QRCode = (int)ApiUrl.Registrations_VerifyKey;
            public const int UrlRegister = (int)ApiUrl.Registrations_Register;
        }
    }
}
