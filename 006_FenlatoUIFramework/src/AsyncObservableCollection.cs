using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;

namespace Fenlato.UI.Framework
{
	/// <summary>
	/// ObservableCollection that raises its change events on the SynchronizationContext it was
	/// built on, so WPF bindings can watch it while other threads change it.
	/// </summary>
	public class AsyncObservableCollection<T> : ObservableCollection<T>
	{
		/// <summary>
		/// Captured at construction; built on a thread with no context this is null and Send from
		/// another thread would throw.
		/// </summary>
		private SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

		public AsyncObservableCollection()
		{
		}

		public AsyncObservableCollection(IEnumerable<T> list)
			: base(list)
		{
		}

		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			if (SynchronizationContext.Current == _synchronizationContext)
			{
				// Execute the CollectionChanged event on the current thread
				RaiseCollectionChanged(e);
			}
			else
			{
				// Raises the CollectionChanged event on the creator thread
				_synchronizationContext.Send(RaiseCollectionChanged, e);
			}
		}

		private void RaiseCollectionChanged(object param)
		{
			// We are in the creator thread, call the base implementation directly
			try
			{
				base.OnCollectionChanged((NotifyCollectionChangedEventArgs)param);
			}
			catch { } // may happen when disposed
		}

		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (SynchronizationContext.Current == _synchronizationContext)
			{
				// Execute the PropertyChanged event on the current thread
				RaisePropertyChanged(e);
			}
			else
			{
				// Raises the PropertyChanged event on the creator thread
				_synchronizationContext.Send(RaisePropertyChanged, e);
			}
		}

		private void RaisePropertyChanged(object param)
		{
			// We are in the creator thread, call the base implementation directly
			base.OnPropertyChanged((PropertyChangedEventArgs)param);
		}
	}

	public class AlertWrapper
	{
		public Alert Alert { get; set; }
		internal System.Timers.Timer Timer { get; set; }
	}
}
