/*
 * A command history that callers add to and remove from, exposed read-only, with a settable sort
 * order and change notification.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Cyclone.Business.Interfaces.Models
{
	public interface ICommandHistory : INotifyPropertyChanged
	{
		CommandHistorySortType SortType { get; set; }
		IReadOnlyCollection<ICommandHistoryItem> Items { get; }
		void Add(ICommandHistoryItem item);
		void Remove(ICommandHistoryItem item);
	}
}
