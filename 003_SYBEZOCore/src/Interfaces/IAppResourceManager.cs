namespace SYBEZO.Core.Interfaces
{
    public interface IAppResourceManager
    {
        /// <summary>
        /// The localised text stored under key.
        /// </summary>
        string GetString(string key);
    }
}
