/*
 * Holds the outcome of an asynchronous operation, either result data or an exception, together
 * with the caller's state object. Every read and write goes through one lock, so a callback thread
 * setting the outcome and another thread reading it see a consistent pair of state and value. The
 * non-generic subclass serves operations that return no data.
 */
using System;

namespace SYSlog.Models
{
	public class AsyncResult<T>
	{
		private object _lock = new object();

		private T _ResultData;
		public T ResultData
		{
			get { lock (_lock) { return _ResultData; } }
		}

		private Exception _Exception;
		public Exception Exception
		{
			get { lock (_lock) { return _Exception; } }
		}

		private object _AsyncState;
		public object AsyncState
		{
			get { lock (_lock) { return _AsyncState; } }
		}

		private AsyncResultState _state;
		public AsyncResultState State
		{
			get { lock (_lock) { return _state; } }
		}

		/// <summary>
		/// Starts UNSET; until an outcome is set, ResultData returns the initial data passed in
		/// here.
		/// </summary>
		public AsyncResult(T initialResultData, object asyncState)
		{
			_ResultData = initialResultData;
			_Exception = null;
			_AsyncState = asyncState;
			_state = AsyncResultState.UNSET;
		}

		public void SetSuccess(T data)
		{
			lock (_lock)
			{
				_ResultData = data;
				_Exception = null;
				_state = AsyncResultState.SUCCESSSET;
			}
		}

		/// <summary>
		/// The previous result data is left in place, so ResultData still returns it after an
		/// error.
		/// </summary>
		public void SetError(Exception e)
		{
			lock (_lock)
			{
				_Exception = e;
				_state = AsyncResultState.ERRORSET;
			}
		}

		/// <summary>
		/// Throws when nothing has been set yet, rethrows the stored exception after an error, and
		/// otherwise returns the data.
		/// </summary>
		public T GetResult()
		{
			lock (_lock)
			{
				if (_state == AsyncResultState.UNSET)
					throw new System.Exception("No result has been set.");
				if (_Exception != null)
					throw _Exception;

				// Reads through the property, which takes the same lock again; Monitor locks are
				// reentrant, so this does not block.
				return ResultData;
			}
		}
	}

	public class AsyncResult : AsyncResult<object>
	{
		/// <summary>
		/// The initial data is null, so a successful no-data operation yields null from GetResult.
		/// </summary>
		public AsyncResult(object asyncState) : base(null, asyncState) { }

		public void SetSuccess()
		{
			SetSuccess(null);
		}
	}
}
