using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SYBEZO.Core.Resources
{
    /// <summary>
    /// {res:Translate Key} in XAML: the text of Key in the app's resources. This assembly cannot
    /// see IAppResourceManager (the core references it, not the other way round), so the core sets
    /// Translator once its resource manager exists. Until then, or for an unknown key, the key
    /// itself is shown.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension<string>
    {
        public static Func<string, string> Translator { get; set; }

        public string Text { get; set; }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            return Translator?.Invoke(Text) ?? Text;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
