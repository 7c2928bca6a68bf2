/*
 * Colours an Entry's text red whenever its current text fails UtilityHelper.IsEmailValid and
 * restores the default colour once it passes. The check runs on every text change, because the
 * handler is subscribed when the behavior is attached and removed when it is detached.
 */
using SYBEZO.Core.CustomControls;
using Xamarin.Forms;

namespace SYBEZO.Core.Helpers.Behaviors
{
    public class EmailBehavior : BehaviorBase<Xamarin.Forms.Entry>
    {
        protected override void OnAttachedTo(Xamarin.Forms.Entry bindable)
        {
            bindable.TextChanged += OnTextChanged;
            base.OnAttachedTo(bindable);
        }
        protected override void OnDetachingFrom(Xamarin.Forms.Entry bindable)
        {
            // Unsubscribing here stops a detached entry from still calling this handler.
            bindable.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }
        private void OnTextChanged(object sender, TextChangedEventArgs args)
        {
            // The colour is recomputed from the new text on each keystroke, so it always reflects
            // the latest value.
            bool isValid = UtilityHelper.IsEmailValid(args.NewTextValue, true);
            ((Xamarin.Forms.Entry)sender).TextColor = isValid ? Color.Default : Color.Red;
        }
    }
}
