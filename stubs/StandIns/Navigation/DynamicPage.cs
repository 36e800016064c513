// Stand-in for the navigation host's DynamicNavigation.DynamicPage: a Page that the host navigates
// to.
using System.Windows.Controls;
using System.Windows.Navigation;

namespace DynamicNavigation
{
    public class DynamicPage : Page
    {
        /// <summary>
        /// Navigates to this page, which calls its OnNavigatedTo as the navigation host does.
        /// </summary>
        public void NavigateTo()
        {
            OnNavigatedTo(new NavigationEventArgs());
        }
    }
}
