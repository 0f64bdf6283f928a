// Stand-in for the Prism MVVM library (not served here): alerts through the page in front.
using System.Threading.Tasks;
using Prism.Common;
using Xamarin.Forms;

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task DisplayAlertAsync(string title, string message, string cancelButton);
    }

    public class PageDialogService : IPageDialogService
    {
        private readonly Application application;

        public PageDialogService(Application application)
        {
            this.application = application;
        }

        public Task DisplayAlertAsync(string title, string message, string cancelButton)
        {
            return PageUtilities.GetCurrentPage(application).DisplayAlert(title, message, cancelButton);
        }
    }
}
