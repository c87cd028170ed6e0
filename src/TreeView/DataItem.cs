/*
 * View model for one tree node, holding a display name, a child collection and a horizontal-layout
 * flag. Only Name raises a change notification; setting Items or HasHorizontalItems after binding
 * is not announced.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using System.Collections.ObjectModel;

namespace TreeView
{
    public class DataItem : ViewModelBase
    {
        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                this.OnPropertyChanged("Name");
            }
        }

        private ObservableCollection<DataItem> _Items;

        public ObservableCollection<DataItem> Items
        {
            get { return _Items; }
            set { _Items = value; }
        }

        public DataItem()
        {
            // Because the collection starts empty rather than null, callers can Add children right
            // away.
            this.Items = new ObservableCollection<DataItem>();
        }

        private bool _HasHorizontalItems;

        public bool HasHorizontalItems
        {
            get { return _HasHorizontalItems; }
            set { _HasHorizontalItems = value; }
        }


       
    }
}
