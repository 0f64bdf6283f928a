/*
 * Picks a row template for each line-status item by comparing its Name with localized resource
 * strings. Good-service and show-less rows get the last-row template and the error row its own
 * template.
 */
using NextTube.Common.Models.CustomApi;
using Xamarin.Forms;
using NextTube.XF.Resources;

namespace NextTube.XF.DataTemplateSelectors
{
    public class TubeStatusTemplateSelector : DataTemplateSelector
    {
        public DataTemplate StandardTemplate { get; set; }

        public DataTemplate LastRowTemplate { get; set; }

        public DataTemplate ErrorTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is SimpleLineStatus lineStatus)
            {
                if(lineStatus.Name == AppResources.StatusGoodService
                   || lineStatus.Name == AppResources.StatusShowLess)
                    return LastRowTemplate;
                else if (lineStatus.Name == AppResources.StatusErrorMsgRowName)
                    return ErrorTemplate;
                else
                    return StandardTemplate;
            }
            // Items that are not SimpleLineStatus get no template.
            return null;
        }

    }
}
