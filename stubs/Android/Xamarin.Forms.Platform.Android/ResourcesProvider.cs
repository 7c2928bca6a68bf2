// Stand-in for the ResourcesProvider of Xamarin.Forms.Platform.Android: the system styles behind
// Device.Styles (TitleStyle, BodyStyle, ...), which Application asks for when it is created.
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Builds the Label styles once with fixed font sizes; the real provider takes them from the
    /// Android theme.
    /// </summary>
    public class ResourcesProvider : ISystemResourcesProvider
    {
        private ResourceDictionary dictionary;

        public IResourceDictionary GetSystemResources()
        {
            if (dictionary != null)
                return dictionary;
            dictionary = new ResourceDictionary();
            Add(Device.Styles.TitleStyleKey, 24);
            Add(Device.Styles.SubtitleStyleKey, 16);
            Add(Device.Styles.BodyStyleKey, 16);
            Add(Device.Styles.CaptionStyleKey, 12);
            Add(Device.Styles.ListItemTextStyleKey, 16);
            Add(Device.Styles.ListItemDetailTextStyleKey, 14);
            return dictionary;
        }

        private void Add(string key, double fontSize)
        {
            var style = new Style(typeof(Label));
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = fontSize });
            dictionary[key] = style;
        }
    }
}
