/*
 * Code-behind for the flyout header; the constructor only loads its XAML.
 */
using Xamarin.Forms;

namespace SYBEZO.Core.Controls
{
    public partial class FlyoutHeader : ContentView
    {
        public FlyoutHeader()
        {
            InitializeComponent();
        }
    }
}
