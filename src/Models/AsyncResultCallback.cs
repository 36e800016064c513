namespace SYSlog.Models
{
    /// <summary>
    /// Definition of an asynchronous result callback.
    /// </summary>
    /// <param name="ar">The result of the asynchronous request.</param>
    public delegate void AsyncResultCallback(AsyncResult ar);

    /// <summary>
    /// Definition of a typed asynchronous result callback.
    /// </summary>
    /// <typeparam name="T">The result type.</typeparam>
    /// <param name="ar">The result of the asynchronous request.</param>
    public delegate void AsyncResultCallback<T>(AsyncResult<T> ar);

    /// <summary>
    /// Identifies existing asynchronous result states.
    /// </summary>
    public enum AsyncResultState
    {
        /// <summary>
        /// The asynchronous result is not set yet.
        /// </summary>
        UNSET,
        /// <summary>
        /// The asynchronous result has a successful result.
        /// </summary>
        SUCCESSSET,
        /// <summary>
        /// The asynchronous result has an exception.
        /// </summary>
        ERRORSET
    }
}
