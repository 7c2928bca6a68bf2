/*
 * Abstracts the application object: it sets the main page and reads, writes or copies resource
 * entries by string key; CopyAppResource takes the target key first.
 */
using System;

namespace SYBEZO.Core
{
    public interface IAppBase
    {
        void SetMainPage();
        object GetAppResource(String key);
        void SetAppResource(String key, object value);
        void CopyAppResource(String key, String keyFrom);
    }
}
