/*
 * An ObservableCollection that can add or remove items without raising CollectionChanged. A flag
 * gates the overridden OnCollectionChanged. The single-item methods leave their change
 * unannounced. The bulk methods announce one Reset after the whole batch instead of one event per
 * item.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.ComponentModel;

namespace SYSlog.ViewModels
{
    public class BulkObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// While true, OnCollectionChanged drops events; each method that sets it clears it again
        /// after its base calls.
        /// </summary>
        private bool _suppressNotification;

        /// <summary>
        /// Only the CollectionChanged path is gated; the flag does not affect OnPropertyChanged.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (!_suppressNotification)
                base.OnCollectionChanged(e);
        }

        /// <summary>
        /// Removes the specified T with no updates to the UI.
        /// </summary>
        /// <param name="item">The item.</param>
        public void RemoveNoUpdate(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            this._suppressNotification = true;
            base.Remove(item);
            this._suppressNotification = false;
        }
        /// <summary>
        /// Raises PropertyChanged with the lowercase name "selected", letting bindings to that name
        /// refresh without any change to the items.
        /// </summary>
        public void NotifyChange()
        {
            base.OnPropertyChanged(new PropertyChangedEventArgs("selected"));
        }
        public void AddNoUpdate(T o)
        {
            if (o == null)
            {
                throw new ArgumentNullException("o");
            }

            this._suppressNotification = true;
            base.Add(o);
            this._suppressNotification = false;
        }
        /// <summary>
        /// Adding 500 items raises one Reset rather than 500 Add events; an empty sequence still
        /// raises a Reset.
        /// </summary>
        public void AddAll(IEnumerable<T> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            this._suppressNotification = true;

            foreach (T item in list)
            {
                base.Add(item);
            }

            this._suppressNotification = false;
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Items not in the collection are skipped, since Remove just returns false for them, and
        /// listeners still get one Reset.
        /// </summary>
        public void RemoveAll(IEnumerable<T> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            this._suppressNotification = true;

            foreach (T item in list)
            {
                base.Remove(item);
            }

            this._suppressNotification = false;
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
        /// <summary>
        /// Clear goes through the unsuppressed override, so listeners receive its Reset followed by
        /// this explicit one.
        /// </summary>
        public void ClearAll()
        {
            base.Clear();
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
