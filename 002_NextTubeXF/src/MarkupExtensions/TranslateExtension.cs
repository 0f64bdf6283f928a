/*
 * XAML markup extension that looks up its Text as a key in the assembly's AppResources resource
 * set, for the culture reported by the Multilingual plugin. When no translation exists, it falls
 * back to the key itself.
 */
using System;
using System.Reflection;
using System.Resources; 
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Multilingual;
using NextTube.XF.Resources;

namespace NextTube.XF.MarkupExtensions
{
    // You exclude the 'Extension' suffix when using in Xaml markup
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        private const string ResourceId = "NextTube.XF.Resources.AppResources";

        /// <summary>
        /// Lazy creates the ResourceManager once, on the first lookup, and shares it across all
        /// instances.
        /// </summary>
        static readonly Lazy<ResourceManager> resmgr = new Lazy<ResourceManager>(
            () => new ResourceManager(
                    ResourceId,
                    typeof(TranslateExtension).GetTypeInfo().Assembly));

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // Null text yields an empty string without a lookup.
            if (Text == null)
                return "";

            var ci = CrossMultilingual.Current.CurrentCultureInfo;

            var translation = resmgr.Value.GetString(Text, ci);

            // A missing key shows the raw Text rather than nothing.
            if (translation == null)
            {
                translation = Text;
            }

            return translation;
        }
    }
}
