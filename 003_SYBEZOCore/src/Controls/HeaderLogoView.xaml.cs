/*
 * Header view with a title, a message with a link, and a back button, each fed through bindable
 * properties. Title, Message, MessageLinkText and the two commands default to null, and the two
 * flags default to false, so nothing optional is on by default. IsVisibleTitle and
 * IsVisibleMessage are not bindable; they are computed from the stored text on each read.
 */
using System;
using System.Windows.Input;
using SYBEZO.Core.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.Core.Controls
{
    public partial class HeaderLogoView : ContentView
    {
        public HeaderLogoView()
        {
            InitializeComponent();
        }

        #region Public Properties
        public String Message
        {
            get { return (String)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }
        public String MessageLinkText
        {
            get { return (String)GetValue(MessageLinkTextProperty); }
            set { SetValue(MessageLinkTextProperty, value); }
        }
        public ICommand MessageLinkCommand
        {
            get { return (ICommand)GetValue(MessageLinkCommandProperty); }
            set { SetValue(MessageLinkCommandProperty, value); }
        }
        public String Title
        {
            get { return (String)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        /// <summary>
        /// Computed on each read from Title; null or "" gives false, "Home" gives true.
        /// </summary>
        public Boolean IsVisibleTitle { get { return !String.IsNullOrEmpty(Title) && Title?.Length > 0; } }
        /// <summary>
        /// True only when both Message and MessageLinkText are non-empty; Message "Need help?" with
        /// a null MessageLinkText gives false.
        /// </summary>
        public Boolean IsVisibleMessage { get { return !String.IsNullOrEmpty(Message) && !String.IsNullOrEmpty(MessageLinkText) && Message?.Length > 0; } }
        public ICommand GoBackCommand
        {
            get { return (ICommand)GetValue(GoBackCommandProperty); }
            set { SetValue(GoBackCommandProperty, value); }
        }
        public Boolean GoBackIsVisible
        {
            get { return (Boolean)GetValue(GoBackIsVisibleProperty); }
            set { SetValue(GoBackIsVisibleProperty, value); }
        }
        public Boolean IsBackgroundTitleVisible
        {
            get { return (Boolean)GetValue(IsBackgroundTitleVisibleProperty); }
            set { SetValue(IsBackgroundTitleVisibleProperty, value); }
        }
        #endregion

        #region Bindable Property
        /// <summary>
        /// Each property is registered under the same string name as its CLR wrapper, which is the
        /// name XAML bindings use.
        /// </summary>
        public static readonly BindableProperty MessageProperty = BindableProperty.Create("Message", typeof(String), typeof(HeaderLogoView), null);
        public static readonly BindableProperty MessageLinkTextProperty = BindableProperty.Create("MessageLinkText", typeof(String), typeof(HeaderLogoView), null);
        public static readonly BindableProperty MessageLinkCommandProperty = BindableProperty.Create("MessageLinkCommand", typeof(ICommand), typeof(HeaderLogoView), null);
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(String), typeof(HeaderLogoView), null);
        public static readonly BindableProperty GoBackCommandProperty = BindableProperty.Create("GoBackCommand", typeof(ICommand), typeof(HeaderLogoView), null);
        /// <summary>
        /// Defaults to false, so the back button stays hidden until a page turns it on.
        /// </summary>
        public static readonly BindableProperty GoBackIsVisibleProperty = BindableProperty.Create("GoBackIsVisible", typeof(Boolean), typeof(HeaderLogoView), false);
        /// <summary>
        /// Also false by default, so the title background is hidden unless this is set.
        /// </summary>
        public static readonly BindableProperty IsBackgroundTitleVisibleProperty = BindableProperty.Create("IsBackgroundTitleVisible", typeof(Boolean), typeof(HeaderLogoView), false);
        #endregion
    }
}
