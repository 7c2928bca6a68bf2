/*
 * Fixed shared values; ToastShortLength is two seconds, used by validation toasts.
 */
using System;

namespace SYBEZO.Core.Helpers
{
    public static class Constants
    {
        public static readonly TimeSpan ToastShortLength = TimeSpan.FromSeconds(2);
    }
}
