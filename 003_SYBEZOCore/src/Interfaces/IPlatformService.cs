namespace SYBEZO.Core.Interfaces
{
    public interface IPlatformService
    {
        string GetVersionNumber();
        /// <summary>
        /// A PNG of the pin as a QR code; an empty array for a blank pin.
        /// </summary>
        byte[] GenerateQrCodeImage(string pin);
    }
}
