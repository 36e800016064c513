/*
 * Talks to the syslog web service to list the available logs and to fetch entries for the selected
 * ones. GetLogs parses the log list into Log objects and returns them through its callback without
 * adding them to LogList. GetEntries reads LogList, issues one request per selected log and
 * appends parsed entries to that log's LogEntries. When all requests are done it copies the
 * entries of every selected log into EntryList and reports through its callback. GetEntries only
 * appends, so EmptyEntries has to be called between fetches to avoid duplicates.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Controls;
using System.Xml.Linq;
using NationalInstruments.Security.Authentication.Client;
using SYSlog.ViewModels;
using SYSlog.Views;

namespace SYSlog.Models
{
    public class LogManager
    {
        private NIAuthenticator NIAuth;

        public BulkObservableCollection<Log> LogList { get; private set; }

        private BulkObservableCollection<LogEntry> _entryList = new BulkObservableCollection<LogEntry>();
        public BulkObservableCollection<LogEntry> EntryList { get { return _entryList; } private set { _entryList = value; } }

        public LogManager(NIAuthenticator niAuth) 
        {
            NIAuth = niAuth;
            LogList = new BulkObservableCollection<Log>();
            _entryList = new BulkObservableCollection<LogEntry>();
        }



        /// <summary>
        /// Clears each log's entry list and the combined EntryList. GetEntries and its completion
        /// handler only append, so without this a second fetch would duplicate entries.
        /// </summary>
        public void EmptyEntries()
        {
            foreach (Log log in LogList)
            {
                log.LogEntries.Clear();
                _entryList.Clear();
            }
        }


        /// <summary>
        /// Requests Host + "/syslogWebService/log" and expects LogNames/Log elements with Name and
        /// URI children; the URI text becomes the Log's LogID. The callback is called from the
        /// response handler or, when GETRequest throws before returning, from the outer catch.
        /// </summary>
        public void GetLogs(NIAuthenticator niAuth, AsyncResultCallback<Collection<Log>> callback, object state)
        {
            AsyncResult<Collection<Log>> ar = new AsyncResult<Collection<Log>>(null, state);
            Collection<Log> logs = new Collection<Log>();

            try
            {

                WSHTTP.GETRequest(niAuth,
                    new UriBuilder(niAuth.Host) { Path = "/syslogWebService/log" }.Uri,
                    respAr =>
                    {
                        try
                        {
                            string response = respAr.GetResult();
                            var tree = XDocument.Parse(response);
                            // A missing LogNames root makes Element return null, and the Elements
                            // call then throws. That is caught below and reported as an error. A
                            // missing Name or URI child casts to a null string instead.
                            foreach (var result in tree.Element("LogNames").Elements("Log"))
                            {
                                logs.Add(new Log((string)result.Element("Name"),
                                                 (string)result.Element("URI"),
                                                 niAuth));
                            }
                            // The collection is handed out only on success; after an error, logs
                            // parsed so far are dropped.
                            ar.SetSuccess(logs);
                        }
                        catch (System.Exception e)
                        {
                            ar.SetError(e);
                        }
                        callback(ar);
                    }, null);
            }
            catch (Exception e)
            {
                ar.SetError(e);
                callback(ar);
            }
        }

        /// <summary>
        /// Each selected log is requested at Host + "/syslogWebService/log/" + LogID + "?limit=" +
        /// limit. For LogID "7" and limit 100 that is "/log/7?limit=100".
        /// </summary>
        public void GetEntries(NIAuthenticator niAuth, int limit, AsyncResultCallback callback, object state)
        {
            AsyncResult ar = new AsyncResult(state);
            // Timestamps are parsed with the invariant culture, so parsing does not depend on the
            // user's regional settings.
            CultureInfo provider = CultureInfo.InvariantCulture;

            // Shared by all response handlers; if several requests fail, the error written last is
            // the one reported.
            Exception error = null;

            // When the request counter is done, it checks if any
            // of the requests failed and sets the asyn result as an error
            // otherwise it sets it as a success
            var counter = new TaskCounter();
            // The handler copies entries from every selected log, including entries left from
            // earlier fetches unless EmptyEntries ran first.
            counter.FinishedQueue += ((sender, taskCountDiff, taskCountTotal, isBusy) =>
            {
                foreach (Log l in LogList)
                    if (l.Selected)
                        EntryList.AddAll(l.LogEntries);
                if (error != null)
                {
                    ar.SetError(error);
                }
                else
                {
                    ar.SetSuccess();
                }
                callback(ar);
            });
            // This extra task is held by the method itself and released in the finally block. The
            // queue therefore cannot finish while the loop is still sending requests, for example
            // when the first response arrives before the second request is sent. With no log
            // selected, that final EndTask alone ends the queue and the callback reports success.
            counter.BeginTask();

            try
            {
                foreach (Log l in LogList)
                {
                    if (l.Selected == true)
                    {
                        // Handlers add entries to this captured Log, so each response goes to the
                        // log it was requested for.
                        Log log = l;
                        // Each request's BeginTask is matched by one EndTask: in the handler's
                        // finally, or in the catch below when GETRequest throws before returning.
                        counter.BeginTask();
                        try
                        {
                            WSHTTP.GETRequest(niAuth,
                                new UriBuilder(niAuth.Host + "/syslogWebService/log/" + l.LogID + "?" + "limit=" + limit).Uri,
                                respAr =>
                                {
                                    try
                                    {
                                        string response = respAr.GetResult();
                                        var tree = XDocument.Parse(response);

                                        foreach (var result in tree.Element("Log").Elements("LogEntry"))
                                        {
                                            try
                                            {
                                                // Only a FormatException falls back to an entry
                                                // without a date. Any other exception, such as from
                                                // a missing TimeStamp element, leaves the loop and
                                                // becomes the request's error, and the remaining
                                                // entries of that log are skipped.
                                                DateTime date = DateTime.Parse((string)result.Element("TimeStamp"), provider);
                                                log.LogEntries.Add(new LogEntry((string)result.Element("Message"), l.Name, date));
                                            }
                                            catch (System.FormatException)
                                            {
                                                log.LogEntries.Add(new LogEntry((string)result.Element("Message"), l.Name));
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // Entries added before the failure stay in the log's list
                                        // and are still copied into EntryList on completion.
                                        error = e;
                                    }
                                    finally
                                    {
                                        // Runs even when parsing fails, so a bad response cannot
                                        // keep the counter from finishing.
                                        counter.EndTask();
                                    }
                                }, null);
                        }
                        catch (System.Exception e)
                        {
                            error = e;
                            counter.EndTask();
                        }
                    }
                }
            }
            finally
            {
                // Releases the method's own task from before the loop, and it runs even if the
                // loop throws.
                counter.EndTask();
            }
        }
    }
}
