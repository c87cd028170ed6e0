/*
 * Top-level view model that holds the tree's root nodes in an observable collection, created empty
 * in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using Telerik.Windows.Controls;

namespace TreeView
{
    public class MainViewModel : ViewModelBase
    {
        public MainViewModel()
        {
            this.Items = new ObservableCollection<DataItem>();
        }

        private ObservableCollection<DataItem> _items;

        /// <summary>
        /// The setter raises no notification, so add to the collection rather than replacing it.
        /// </summary>
        public ObservableCollection<DataItem> Items
        {
            get { return _items; }
            set { _items = value; }
        }
    }
}
