/*
 * A ContentPage subclass adding no members; it behaves as ContentPage.
 */
using Xamarin.Forms;

namespace SYBEZO.Core.Mvvm
{
    public class BaseViewPage : ContentPage
    {
    }
}
