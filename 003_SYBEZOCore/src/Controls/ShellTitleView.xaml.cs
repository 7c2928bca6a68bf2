/*
 * A title-bar view exposing its title, back command and back-arrow flag as bindable properties,
 * like the modal header but without a separate back label. Each CLR property is a thin wrapper
 * over GetValue and SetValue on its BindableProperty, so values set by bindings and by code land
 * in the same store.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.Core.Controls
{
    public partial class ShellTitleView : ContentView
    {
        public ShellTitleView()
        {
            // Builds the XAML layout before any named element is used.
            InitializeComponent();
        }

        public string Title
        {
            get => (string) GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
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

        public static readonly BindableProperty TitleProperty
            = BindableProperty.Create("Title", typeof(string), typeof(ShellTitleView));
        
        /// <summary>
        /// Starts as null, since no default value is given.
        /// </summary>
        public static readonly BindableProperty BackCommandProperty
            = BindableProperty.Create("BackCommand", typeof(ICommand), typeof(ShellTitleView));

        /// <summary>
        /// Defaults to false, so the property reads false until a caller or binding sets it.
        /// </summary>
        public static readonly BindableProperty IsShowBackArrowProperty
            = BindableProperty.Create("IsShowBackArrow", typeof(bool), typeof(ShellTitleView), defaultValue:false);
    }
}
