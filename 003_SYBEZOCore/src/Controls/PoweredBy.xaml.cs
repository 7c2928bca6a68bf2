/*
 * A XAML-defined view whose code only loads its layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.Core.Controls
{
    public partial class PoweredBy : ContentView
    {
        public PoweredBy()
        {
            InitializeComponent();
        }
    }
}
