/*
 * Header view with a main message, an optional sub-message, and a previous and a next button, each
 * button having its own text, command, command parameter and visibility flag. All values are held
 * in bindable properties registered under their CLR names; text, commands and parameters default
 * to null and both visibility flags default to false. IsVisibleSubMessage is not bindable and is
 * computed from SubMessage on each read.
 */
using System;
using System.Windows.Input;
using SYBEZO.Core.Helpers;
using SYBEZO.Core.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.Core.Controls
{
    public partial class HeaderMainView : ContentView
    {
        public HeaderMainView()
        {
            InitializeComponent();
        }

        #region Public Properties
        public String Message
        {
            get { return (String)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }
        public String SubMessage
        {
            get { return (String)GetValue(SubMessageProperty); }
            set { SetValue(SubMessageProperty, value); }
        }
        /// <summary>
        /// Computed on each read; SubMessage null or "" gives false, any other text gives true.
        /// </summary>
        public Boolean IsVisibleSubMessage { get { return !String.IsNullOrEmpty(SubMessage) && SubMessage?.Length > 0; } }
        /// <summary>
        /// The four Prev properties describe one button: its label, the command it runs, the
        /// parameter for that command and whether it is shown.
        /// </summary>
        public String PrevButtonText
        {
            get { return (String)GetValue(PrevButtonTextProperty); }
            set { SetValue(PrevButtonTextProperty, value); }
        }
        public ICommand PrevCommand
        {
            get { return (ICommand)GetValue(PrevCommandProperty); }
            set { SetValue(PrevCommandProperty, value); }
        }
        /// <summary>
        /// Typed as Object, so any value can be supplied for the command to receive.
        /// </summary>
        public Object PrevCommandParameter
        {
            get { return (Object)GetValue(PrevCommandParameterProperty); }
            set { SetValue(PrevCommandParameterProperty, value); }
        }
        public Boolean PrevIsVisible
        {
            get { return (Boolean)GetValue(PrevIsVisibleProperty); }
            set { SetValue(PrevIsVisibleProperty, value); }
        }

        /// <summary>
        /// Mirrors the Prev group for the forward button.
        /// </summary>
        public String NextButtonText
        {
            get { return (String)GetValue(NextButtonTextProperty); }
            set { SetValue(NextButtonTextProperty, value); }
        }
        public ICommand NextCommand
        {
            get { return (ICommand)GetValue(NextCommandProperty); }
            set { SetValue(NextCommandProperty, value); }
        }
        public Object NextCommandParameter
        {
            get { return (Object)GetValue(NextCommandParameterProperty); }
            set { SetValue(NextCommandParameterProperty, value); }
        }
        public Boolean NextIsVisible
        {
            get { return (Boolean)GetValue(NextIsVisibleProperty); }
            set { SetValue(NextIsVisibleProperty, value); }
        }
        #endregion

        #region Bindable Property
        /// <summary>
        /// The registration order is independent of the wrapper order above; bindings find each
        /// property by its string name.
        /// </summary>
        public static readonly BindableProperty MessageProperty = BindableProperty.Create("Message", typeof(String), typeof(HeaderMainView), null);
        public static readonly BindableProperty SubMessageProperty = BindableProperty.Create("SubMessage", typeof(String), typeof(HeaderMainView), null);
        public static readonly BindableProperty PrevButtonTextProperty = BindableProperty.Create("PrevButtonText", typeof(String), typeof(HeaderMainView), null);
        public static readonly BindableProperty PrevCommandParameterProperty = BindableProperty.Create("PrevCommandParameter", typeof(Object), typeof(HeaderMainView), null);
        public static readonly BindableProperty PrevCommandProperty = BindableProperty.Create("PrevCommand", typeof(ICommand), typeof(HeaderMainView), null);
        /// <summary>
        /// False by default, so the previous button stays hidden until a page sets it.
        /// </summary>
        public static readonly BindableProperty PrevIsVisibleProperty = BindableProperty.Create("PrevIsVisible", typeof(Boolean), typeof(HeaderMainView), false);
        public static readonly BindableProperty NextButtonTextProperty = BindableProperty.Create("NextButtonText", typeof(String), typeof(HeaderMainView), null);
        public static readonly BindableProperty NextCommandParameterProperty = BindableProperty.Create("NextCommandParameter", typeof(Object), typeof(HeaderMainView), null);
        public static readonly BindableProperty NextCommandProperty = BindableProperty.Create("NextCommand", typeof(ICommand), typeof(HeaderMainView), null);
        /// <summary>
        /// Also false by default; a page that wants a next button has to set this and NextCommand.
        /// </summary>
        public static readonly BindableProperty NextIsVisibleProperty = BindableProperty.Create("NextIsVisible", typeof(Boolean), typeof(HeaderMainView), false);
        #endregion
    }
}
