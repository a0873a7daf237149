/*
 * Keeps a list of command history items that stays sorted by the current sort type and is exposed
 * only as a read-only collection. Each Add, each Remove and each change of sort type re-sorts into
 * a new list and republishes Items, which calls NotifyPropertyChanged.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyclone.Business.Interfaces.Models;
using Jaldetia.Common.Utilities.MVVM;
using Newtonsoft.Json;

namespace Cyclone.Business.Models
{
    public class CommandHistory : ModelBase, ICommandHistory
    {
        /// <summary>
        /// Starts Items as an empty read-only list so it is never null before the first Add.
        /// </summary>
        public CommandHistory() { _readOnlyItems = new ReadOnlyCollection<ICommandHistoryItem>(new List<ICommandHistoryItem>()); }
        
        public void Add(ICommandHistoryItem item)
        {
            // Equality ignores the timestamp, so re-sending a command first seen at 09:00 again at
            // 10:05 leaves one entry, now at 10:05 and first under TimeDescending.
            Remove(item);
            _items.Add(item);
            Sort();
        }

        public void Remove(ICommandHistoryItem item)
        {
            // Removing an absent item leaves the list as it was, but the re-sort still runs and
            // Items is still republished.
            _items.Remove(item);
            Sort();
        }

        public CommandHistorySortType SortType
        {
            get
            {
                return _sortType;
            }
            set
            {
                if (value == _sortType) return;
                _sortType = value;
                Sort();
                NotifyPropertyChanged("", nameof(SortType));
            }
        }

        public IReadOnlyCollection<ICommandHistoryItem> Items
        {
            get
            {
                return _readOnlyItems;
            }
            private set
            {
                _readOnlyItems = value;
                NotifyPropertyChanged("", nameof(Items));
            }
        }

        private void Sort()
        {
            // LINQ ordering is stable, so items with equal keys keep their prior relative order;
            // an unknown sort type leaves the order unchanged.
            switch (_sortType)
            {
                case CommandHistorySortType.TimeAscending:
                    _items = _items.OrderBy(x => x.Timestamp).ToList();
                    break;
                case CommandHistorySortType.TimeDescending:
                    _items = _items.OrderByDescending(x => x.Timestamp).ToList();
                    break;
                case CommandHistorySortType.AlphabeticallyAscending:
                    _items = _items.OrderBy(x => x.Command).ToList();
                    break;
                case CommandHistorySortType.AlphabeticallyDescending:
                    _items = _items.OrderByDescending(x => x.Command).ToList();
                    break;
            };

            Items = new ReadOnlyCollection<ICommandHistoryItem>(_items);
        }

        private IList<ICommandHistoryItem> _items = new List<ICommandHistoryItem>();
        private IReadOnlyCollection<ICommandHistoryItem> _readOnlyItems;
        private CommandHistorySortType _sortType = CommandHistorySortType.TimeDescending;
    }
}
