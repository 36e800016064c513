/*
 * Drives loading of the syslog logs and entries from the authenticator's permissions. Init
 * subscribes to permission changes and applies the current permissions. When reading is allowed
 * and no logs are loaded, it fetches the log list and then the newest entries, up to Limit. IsBusy
 * marks a load in progress and also stops a second entry fetch from starting. Entries are shown
 * through a PagedCollectionView sorted by date, newest first, and the refresh command clears them
 * and fetches again.
 */
using System;
using System.Linq;
using System.ComponentModel;
using SYSlog.Models;
using System.Windows.Input;
using SYSlog.Views;
using System.Windows;
using NationalInstruments.Security.Authentication.Client;
using System.Windows.Data;
using SYSlog.Localization;

namespace SYSlog.ViewModels
{
    public class MainViewModel : INotifyPropertyChanged
    {
        private Boolean isBusy_;
        /// <summary>
        /// Number of entries to request; the refresh command accepts only 0 through 10000.
        /// </summary>
        public int Limit { get; set; }
        public Boolean IsBusy 
        { 
            get {return isBusy_;}
            // Raises PropertyChanged only on a real change, which in turn makes
            // NotificationCommand raise CanExecuteChanged.
            set
            {
                    if (isBusy_ != value)
                    {
                        isBusy_ = value;
                        OnPropertyChanged("IsBusy");
                    }
            }
        }
        private NIAuthenticator _niAuth;
        private LogManager logListManager;
        private readonly PagedCollectionView _LogEntriesView;
        public PagedCollectionView EntryList
        {
            get { return _LogEntriesView; }
        }
        private LogEntry _selectedEntry;
        public LogEntry SelectedEntry
        {
            get
            {
                return _selectedEntry;
            }
            // Clears the flag on the previous entry and sets it on the new one; assigning null
            // just clears the old flag, and no PropertyChanged is raised.
            set
            {
                if (_selectedEntry != null)
                    _selectedEntry.Selected = false;
                if (value != null)
                    value.Selected = true;
                _selectedEntry = value;
            }
        }
        public BulkObservableCollection<Log> LogList
        {
            get
            {
                return logListManager.LogList;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        
        public MainViewModel()
        {
            // Falls back to a new authenticator on a file URI when no shared instance exists, so
            // LogManager always receives one.
            _niAuth = NIAuthenticator.Instance;
            if(_niAuth == null)
                _niAuth = new NIAuthenticator(new Uri("file://"));
            logListManager = new LogManager(_niAuth);
            // The view wraps the manager's entry collection, so entries added there appear here
            // ordered by Date, newest first.
            _LogEntriesView = new PagedCollectionView(logListManager.EntryList);
            _LogEntriesView.SortDescriptions.Add(new System.ComponentModel.SortDescription("Date", System.ComponentModel.ListSortDirection.Descending));
            Limit = 10;
        }
        public void Init()
        {
            // Stays true until SetPermissionsState or a load callback clears it.
            IsBusy = true;
            if (_niAuth != null)
            {
                // Subscribes before applying the current permissions, so later changes arrive
                // through SyslogPermissionsChanged.
                _niAuth.PermissionsChanged += new NIAuthenticator.PermissionsChangedEventHandler(SyslogPermissionsChanged);
                SetPermissionsState(_niAuth.Permissions);
            }
        }
        private void beginGettingLogList()
        {
            logListManager.GetLogs(
                _niAuth,
                a =>
                {
                    try
                    {
                        var ll = a.GetResult();

                        LogList.AddAll(ll);
                        // IsBusy must be cleared before beginGettingEntries, whose guard would
                        // otherwise return without loading entries.
                        IsBusy = false;
                        beginGettingEntries(Limit);
                    }
                    catch (Exception e)
                    {
                        IsBusy = false;
                        displayError(e);
                    }
                },
                null
            );
        }
        /// <summary>
        /// Returns at once while a load is marked busy, so overlapping calls start at most one
        /// request.
        /// </summary>
        private void beginGettingEntries(int limit)
        {
            if (IsBusy)
                return;
            IsBusy = true;

            logListManager.GetEntries(
                _niAuth,
                limit,
                a =>
                {
                    try
                    {
                        // Cleared before GetResult so that a failed result still leaves the view
                        // not busy.
                        IsBusy = false;
                        a.GetResult();
                    }
                    catch (Exception e)
                    {
                        IsBusy = false;
                        displayError(e);
                    }
                },
                null
            );
        }
        private void displayError(Exception e)
        {
            var erDisp = new ErrorDisplay(e);
            erDisp.Show();
        }
        private ICommand _refreshEntryList;
        public ICommand RefreshEntryListCommand
        {
            get
            {
                if (_refreshEntryList == null)
                {
                    _refreshEntryList = new NotificationCommand(
                        this,
                        param =>
                        {
                            try
                            {
                                // Entries are emptied before the limit is checked, so a Limit of
                                // 20000 clears the list and then shows the error, and a refresh
                                // while busy clears without fetching.
                                logListManager.EmptyEntries();
                                if(Limit <= 10000 && Limit >= 0)
                                    beginGettingEntries(Limit);
                                else
                                    throw new ArgumentException(StringLibrary.LimitErrorMessage);
                            }
                            catch (Exception e)
                            {
                                displayError(e);
                            }
                        },
                        param =>
                        {
                            return true;
                        }
                    );
                }
                return _refreshEntryList;
            }
        }
        #region event handlers
        /// <summary>
        /// Posted to the UI dispatcher so the busy flag and collections change on that thread.
        /// </summary>
        private void SyslogPermissionsChanged(
            object sender,
            PermissionsChangedEventArgs args)
        {
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                SetPermissionsState(args.Permissions);
            });
        }
        #endregion event handlers

        #region helpers
        private void SetPermissionsState(Permission[] permissions)
        {
            // With security active, loading requires a permission named GetSyslog in any letter
            // case; without it, logs and entries are emptied.
            if (_niAuth.SecurityStatus != NIAuthenticator.BackendSecurityStatus.SecurityDisabled)
            {
                IsBusy = true;
                var permissionNames = permissions.Select(p => p.Name);

                if (permissionNames.Contains("GetSyslog", StringComparer.InvariantCultureIgnoreCase))
                {
                    try
                    {
                        // The log list is fetched only while empty; a later grant of the
                        // permission reuses it and just clears busy.
                        if (LogList.Count == 0)
                        {
                            beginGettingLogList();
                        }
                        else
                        {
                            IsBusy = false;
                        }
                    }
                    catch (Exception e)
                    {
                        Deployment.Current.Dispatcher.BeginInvoke(() =>
                        {
                            IsBusy = false;
                            displayError(e);
                        });
                    }
                }
                else
                {
                    logListManager.EmptyEntries();
                    LogList.ClearAll();
                    IsBusy = false;
                }
            }
            // With security disabled, no permission is needed to load the logs.
            else if (LogList.Count == 0)
                beginGettingLogList();
            else
                IsBusy = false;
        }
        #endregion helpers
    }
}
