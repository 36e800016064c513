// Stand-in for the Silverlight runtime: System.Windows.Application and what it raises, with the
// members that SYSlog calls and the few that the host program calls to play the runtime's part.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
            Resources = new ResourceDictionary();
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; private set; }

        public UIElement RootVisual { get; set; }

        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        // The host raises startup and exit, as the runtime does when the plug-in starts and closes.
        public void RaiseStartup()
        {
            Startup?.Invoke(this, new StartupEventArgs());
        }

        public void RaiseExit()
        {
            Exit?.Invoke(this, EventArgs.Empty);
        }

        internal bool RaiseUnhandledException(Exception e)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(e);
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject)
        {
            ExceptionObject = exceptionObject;
        }

        public Exception ExceptionObject { get; private set; }

        public bool Handled { get; set; }
    }

    public class Deployment
    {
        private static readonly Deployment _current = new Deployment();

        public static Deployment Current
        {
            get { return _current; }
        }

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }
}

namespace System.Windows.Threading
{
    /// <summary>
    /// The one UI queue. The host runs it on its own thread; web requests in flight count as work
    /// still to come, since their callbacks are queued here.
    /// </summary>
    public class Dispatcher
    {
        private readonly object _lock = new object();
        private readonly Queue<Action> _queue = new Queue<Action>();
        private int _openRequests;

        public void BeginInvoke(Action action)
        {
            lock (_lock)
            {
                _queue.Enqueue(action);
                Monitor.PulseAll(_lock);
            }
        }

        internal void RequestStarted()
        {
            lock (_lock)
            {
                _openRequests++;
            }
        }

        internal void RequestEnded()
        {
            lock (_lock)
            {
                _openRequests--;
                Monitor.PulseAll(_lock);
            }
        }

        /// <summary>
        /// Runs queued actions on the calling thread until no action is queued and no request is
        /// open. As in Silverlight, an exception that escapes an action goes to the application's
        /// UnhandledException, and is thrown on only when no handler marks it handled.
        /// </summary>
        public void RunUntilIdle()
        {
            while (true)
            {
                Action action;
                lock (_lock)
                {
                    while (_queue.Count == 0 && _openRequests > 0)
                    {
                        Monitor.Wait(_lock);
                    }
                    if (_queue.Count == 0)
                    {
                        return;
                    }
                    action = _queue.Dequeue();
                }
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    if (Application.Current == null || !Application.Current.RaiseUnhandledException(e))
                    {
                        throw;
                    }
                }
            }
        }
    }
}
