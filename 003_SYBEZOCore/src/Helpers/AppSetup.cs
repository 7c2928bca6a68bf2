namespace SYBEZO.Core.Helpers
{
    public static class AppSetup
    {
        /// <summary>
        /// Keys of the app's URL table (IAppSetup.GetUrl) for the package and push calls.
        /// </summary>
        public static class ServiceMethods
        {
            public const int GetPackageDetail = (int)ApiUrl.Parcel_Detail;
            public const int GetPackages = (int)ApiUrl.Packages;
            public const int GetArchivedPackages = (int)ApiUrl.ParcelAllArchived;
            public const int GetPackageTransactions = (int)ApiUrl.Parcel_History;
            public const int GetPackage = (int)ApiUrl.Packages;
            public const int RegisterDevice = (int)ApiUrl.Notification_Register;
            public const int UnRegisterDevice = (int)ApiUrl.Notification_Deregister;
        }
    }
}
