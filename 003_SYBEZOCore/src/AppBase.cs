using System;
using System.Composition;
using Xamarin.Forms;

namespace SYBEZO.Core
{
    /// <summary>
    /// Base of the Forms application. AppCore is filled when the app satisfies its imports
    /// through the composition provider.
    /// </summary>
    public abstract class AppBase : Application, IAppBase
    {
        [Import]
        public IAppCore AppCore { get; set; }

        public abstract void SetMainPage();
        public abstract object GetAppResource(String key);
        public abstract void SetAppResource(String key, object value);
        public abstract void CopyAppResource(String key, String keyFrom);
    }
}
