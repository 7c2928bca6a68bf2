/*
 * Colours a ReturnTypeEntry's text red until its length exactly equals the entry's MaxLength, then
 * switches back to the default colour. The check runs on every text change, with the handler
 * subscribed on attach and removed on detach.
 */
using SYBEZO.Core.CustomControls;
using Xamarin.Forms;

namespace SYBEZO.Core.Helpers.Behaviors
{
    public class MaxLengthBehavior : BehaviorBase<SYBEZO.Core.CustomControls.ReturnTypeEntry>
    {
        protected override void OnAttachedTo(SYBEZO.Core.CustomControls.ReturnTypeEntry bindable)
        {
            bindable.TextChanged += OnTextChanged;
            base.OnAttachedTo(bindable);
        }
        protected override void OnDetachingFrom(SYBEZO.Core.CustomControls.ReturnTypeEntry bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }
        private void OnTextChanged(object sender, TextChangedEventArgs args)
        {
            // Only an exact match counts: with MaxLength 10, "12345" turns red and a 10-character
            // entry turns default; null text compares null to an int, which gives false and red.
            bool isValid = args.NewTextValue?.Length == this.AssociatedObject.MaxLength;
            ((Xamarin.Forms.Entry)sender).TextColor = isValid ? Color.Default : Color.Red;
        }
    }
}
