/*
 * Code-behind for the root page, holding the MessagePane and Primary views that are looked up by
 * name once the page markup is loaded. Each navigation to the page takes the MainViewModel stored
 * in the Primary view's resources and initializes it.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using DynamicNavigation;
using SYSlog.ViewModels;
using SYSlog.Views;

#endregion

namespace SYSlog
{
    public class MainPage : DynamicPage
    {
        internal SYSlog.Views.MessagePane MessagePane;
        internal SYSlog.Views.Primary PrimaryView;
        private bool _contentLoaded;

        public MainPage()
        {
            InitializeComponent();
        }

        private void CheckBox_Checked_1(object sender, RoutedEventArgs e)
        {
        }


        private void DynamicPage_Loaded_1(object sender, RoutedEventArgs e)
        {
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // PrimaryView is only set after InitializeComponent has run FindName. The cast throws
            // if the "ViewModel" resource is not a MainViewModel.
            MainViewModel viewModel = (MainViewModel)PrimaryView.Resources["ViewModel"];
            // Init runs on every navigation to this page, not only the first.
            viewModel.Init();
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/SYSlog;component/MainPage.xaml", System.UriKind.Relative));
            this.MessagePane = ((SYSlog.Views.MessagePane)(this.FindName("MessagePane")));
            this.PrimaryView = ((SYSlog.Views.Primary)(this.FindName("PrimaryView")));
        }
    }
}
