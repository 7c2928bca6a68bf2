/*
 * Flyout item that, after the base handling, writes the index of the new current item to debug
 * output whenever CurrentItem changes.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace SYBEZO.Core.Controls
{
    public class FlyoutItemEx : FlyoutItem
    {
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // IndexOf gives -1 when the current item is not among Items.
            if (propertyName == nameof(CurrentItem))
                System.Diagnostics.Debug.WriteLine("CurrentItem: " + Items.IndexOf(CurrentItem));
        }
    }
}
