namespace SYSlog.Models
{
    /// <summary>
    /// An interface for observing the <see cref="TaskCounter"/> object.
    /// </summary>
    public interface IPublicTaskCounter
    {
        /// <summary>
        /// Gets the current number of tasks being waited for.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets whether the task counter is busy or not.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Identifies an event indicating the number of tasks being waited for has changed.
        /// </summary>
        event TaskCounterStateChangedEventHandler TaskCountChanged;

        /// <summary>
        /// Identifies an event indicating the counter's busy status has changed.
        /// 
        /// Indicates the "busy" state will have to do with a null task counter when busy is true.
        /// 
        /// Will only be sent when there is a change. So if you send a command to change the state in
        /// this manner and busy is already true, then you will not receive a call back.
        /// </summary>
        event TaskCounterStateChangedEventHandler BusyStatusChanged;

        /// <summary>
        /// Identifies an event indicating the counter is finished with queued tasks. It is no longer waiting
        /// on any tasks that were queued when it was busy.
        /// 
        /// Indicates the "busy" state will have to do with a null task counter.
        /// </summary>
        event TaskCounterStateChangedEventHandler FinishedQueue;
    }

    /// <summary>
    /// The definition of an event handler for the TaskCountChanged, BusyStatusChanged, and FinishedQueue events.
    /// </summary>
    /// 
    /// <param name="sender">
    /// The TaskCounter controller that is firing this event.
    /// </param>
    /// <param name="taskCountDiff">
    /// The amount that the count increased or decreased.
    /// </param>
    /// <param name="taskCountTotal">
    /// The total new count.
    /// </param>
    /// <param name="isBusy">
    /// Whether or not the TaskCounter is busy. 
    /// 
    /// Will only be accurate from a BusyStatusChanged event.
    /// For the other events, should currently always be false.
    /// 
    /// Will be true if the controller is waiting for tasks to finish
    /// that were started after a call to SetBusy.
    /// </param>
    public delegate void TaskCounterStateChangedEventHandler(IPublicTaskCounter sender, int taskCountDiff, int taskCountTotal, bool isBusy);
}
