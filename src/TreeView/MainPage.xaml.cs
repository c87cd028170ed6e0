/*
 * Builds a fixed sample hierarchy in code and binds it to the tree. The hierarchy has one root,
 * two continents, five regions per continent and three countries per region. The root is flagged
 * for horizontal children, continents explicitly are not, and regions and countries keep the bool
 * default of false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;

namespace TreeView
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            this.LoadItems();
            var c = new RadTreeViewItem();
            c.ItemsPanel = new ItemsPanelTemplate();

        }

        private void LoadItems()
        {
            var vm = new MainViewModel();
            var root = new DataItem { Name = "Root", HasHorizontalItems = true };

      for(int i = 0; i < 2; i++) 
      { 
            var continent = new DataItem { Name = "Continent " + i, HasHorizontalItems = false };
            for (int j = 0; j < 5; j++)
            {
                var region = new DataItem { Name = "Region " + j };
                for (int k = 0; k < 3; k++)
                    region.Items.Add(new DataItem { Name = "Coubtry " + k });
                continent.Items.Add(region);

            }
           root.Items.Add(continent);

      }
            // The root is the view model's only top-level item, and every other node hangs beneath
            // it.
            vm.Items.Add(root);
            tree.DataContext = vm;

            
        }
    }
}
