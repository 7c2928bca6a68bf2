/*
 * Contract for the app shell's view model: it builds the locker flyout sections and is told of
 * each Shell navigation.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace SYBEZO.SELTETIA.DayLocker.ViewModels
{
    public interface IAppShellVM
    {
        IList<ShellSection> GetLockerFlyoutItems();
        void OnNavigated(ShellNavigatedEventArgs args);
    }
}
