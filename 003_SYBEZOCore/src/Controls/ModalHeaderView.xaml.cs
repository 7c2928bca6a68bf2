/*
 * A Xamarin.Forms header view whose title, back label, back command and back-arrow flag are
 * bindable properties, so a page's XAML or view model can set or bind them. Each CLR property
 * reads and writes through its BindableProperty with GetValue and SetValue, so bindings, styles
 * and direct assignments all share one stored value. The layout itself comes from the paired XAML.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.Core.Controls
{
    public partial class ModalHeaderView : ContentView
    {
        public ModalHeaderView()
        {
            // Builds the XAML layout; elements named in that XAML exist only after this call.
            InitializeComponent();
        }

        public string Title
        {
            get => (string) GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string BackTitle
        {
            get => (string) GetValue(BackTitleProperty);
            set => SetValue(BackTitleProperty, value);
        }
        
        public ICommand BackCommand
        {
            get => (ICommand) GetValue(BackCommandProperty);
            set => SetValue(BackCommandProperty, value);
        }

        public bool IsShowBackArrow
        {
            get => (bool) GetValue(IsShowBackArrowProperty);
            set => SetValue(IsShowBackArrowProperty, value);
        }

        /// <summary>
        /// The registered name matches the CLR property name so XAML bindings resolve to it; with
        /// no default given, Title starts as null.
        /// </summary>
        public static readonly BindableProperty TitleProperty
            = BindableProperty.Create("Title", typeof(string), typeof(ModalHeaderView));

        public static readonly BindableProperty BackTitleProperty
            = BindableProperty.Create("BackTitle", typeof(string), typeof(ModalHeaderView));
        
        /// <summary>
        /// No default value, so BackCommand is null until a caller or binding supplies one.
        /// </summary>
        public static readonly BindableProperty BackCommandProperty
            = BindableProperty.Create("BackCommand", typeof(ICommand), typeof(ModalHeaderView));

        /// <summary>
        /// Defaults to false, so the property reads false until set.
        /// </summary>
        public static readonly BindableProperty IsShowBackArrowProperty
            = BindableProperty.Create("IsShowBackArrow", typeof(bool), typeof(ModalHeaderView), defaultValue:false);
    }
}
