/*
 * Builds the layout's children from a bound collection: each time ItemsSource is assigned, all
 * children are removed and every item becomes a view made from ItemTemplate with that item as its
 * binding context. Only assigning a new ItemsSource triggers a rebuild, so changing ItemTemplate
 * alone, or adding to the same collection, leaves the children as they are.
 */
using System.Collections;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.Core.Controls
{
    public class ExtendedFlexLayout : FlexLayout
    {
        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public static readonly BindableProperty ItemsSourceProperty =
               BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ExtendedFlexLayout),
                   null, BindingMode.OneWay, null, OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
               BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ExtendedFlexLayout),
                   null, BindingMode.OneWay);


        static void OnItemsSourceChanged(BindableObject bindable, object oldVal, object newVal)
        {
            var flexLayout = (ExtendedFlexLayout)bindable;
            // Clearing comes before the type check, so assigning null leaves the layout empty
            // instead of keeping the previous views.
            flexLayout.Children.Clear();

            if (!(newVal is IEnumerable selectedItems))
            { return; }

            foreach (var item in selectedItems)
                flexLayout.Children.Add(flexLayout.CreateChildView(item));
        }

        /// <summary>
        /// ItemTemplate has to be set before a non-empty ItemsSource arrives, since it is read here
        /// for every item.
        /// </summary>
        View CreateChildView(object item)
        {
            // The binding context is stored on the template before CreateContent, so the new view
            // starts out bound to this item.
            ItemTemplate.SetValue(BindableObject.BindingContextProperty, item);
            return (View)ItemTemplate.CreateContent();
        }
    }

}
