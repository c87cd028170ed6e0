/*
 * Shows a four-level tree of Level items in an Infragistics XamDataGrid as though it were a tree
 * view, keeping columns aligned across nested levels. The constructor builds the sample data and
 * binds it. When the grid assigns layouts, root rows get the layout keyed "lvl0" and each nested
 * depth gets a layout "lvl1", "lvl2" and so on, cloned from lvl0's fields. Field width changes are
 * watched through Fields_CollectionChanged and Field_PropertyChanged and copied to the matching
 * fields of the other layouts. The depth of a layout is always read from the last character of its
 * key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using Infragistics.Windows.DataPresenter;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Threading;

namespace TreeView
{
    public partial class MainWindow : Window
    {
        List<LabelPresenter> presenters = new List<LabelPresenter>();

        public MainWindow()
        {
            InitializeComponent();

            // Builds 10 root items, each with 5 children, each with 5 grandchildren, each with 5
            // leaves; the leaves get no ChildLevel collection, so it stays null.
            ObservableCollection<Level> levelList = new ObservableCollection<Level>();
            for (int i = 0; i < 10; i++)
            {
                // Even-numbered roots get a Type and an empty Description; odd-numbered roots get
                // the reverse.
                Level lvl0 = new Level { Id = i, Name = "Level0 - " + i,Date=DateTime.Now.AddDays(i),
                    Type=(i%2==0?"Type " + i:""),Description=(i%2==0?"":"Description " + i),ChildLevel = new ObservableCollection<Level>() };
                for (int j = 0; j < 5; j++)
                {
                    Level lvl1 = new Level { Name = "Lavel1 - " + j, Date = DateTime.Now.AddYears(j), Type="",Description="Level1 Description",ChildLevel = new ObservableCollection<Level>() };
                    for (int k = 0; k < 5; k++)
                    {
                        Level lvl2 = new Level { Name = "Level2 - " + k, Date = DateTime.Now.AddYears(k),Type="Some Type"+k, ChildLevel = new ObservableCollection<Level>() };
                        for (int l = 0; l < 5; l++)
                        {
                            lvl2.ChildLevel.Add(new Level { Name = "Level3 - " + l,Date=DateTime.Now.AddDays(l),Type="",Description="Text" });
                        }
                        lvl1.ChildLevel.Add(lvl2);
                    }
                    lvl0.ChildLevel.Add(lvl1);
                }
                levelList.Add(lvl0);
                this.DataContext = levelList;
            }
        }

        private void Label_Loaded(object sender, RoutedEventArgs e)
        {
            LabelPresenter item = sender as LabelPresenter;
            // The last character of the layout key is the depth, e.g. "lvl2" gives 2; this works
            // only for single-digit keys.
            int depth = Convert.ToInt32(item.Field.Owner.Key.ToString().LastOrDefault().ToString());

            // Labels of nested layouts are collapsed to zero height, so only the root layout shows
            // column headers.
            if (depth > 0)
                item.Height = 0;

            XamDataGrid grid = (item.Field.Owner.DataPresenter as XamDataGrid);

            if (item.Field.Index == 0)
            {
                double width = item.Field.CellWidthResolved;
                int indexInCollection = FieldLayoutIndexFromField(item.Field, grid);
                if (indexInCollection > -1)
                {
               
                    // Widens the first column to make up for the 17-pixel indentation of shallower
                    // levels, e.g. width 100 at index 0 gives 100 + 17*2 = 134, and at index 2
                    // stays 100.
                    double newWidth = width + (17 * (2 - indexInCollection));//17 is indentation.
                // An explicit Width is left untouched, so this only sets the starting width once.
                if(!item.Field.Width.HasValue)
                    item.Field.Width = new FieldLength(newWidth);
                }
            }
        }
        private void Record_Loaded(object sender, RoutedEventArgs e)
        {
            // The deepest levels have no ChildLevel, so their records show no expansion indicator.
            DataRecord record = (sender as DataRecordPresenter).Record as DataRecord;
            if ((record.DataItem as Level).ChildLevel == null)
                record.ExpansionIndicatorVisibility = Visibility.Collapsed;
        }

        private void XamDataGrid_AssigningFieldLayoutToItem(object sender, Infragistics.Windows.DataPresenter.Events.AssigningFieldLayoutToItemEventArgs e)
        {
            // Root records get the predefined lvl0 layout; hooking its Fields collection lets
            // newly added fields get their PropertyChanged handler.
            if (e.ParentExpandableFieldRecord == null)
            {
                e.FieldLayout = e.FieldLayout.DataPresenter.FieldLayouts["lvl0"];
                e.FieldLayout.Fields.CollectionChanged += Fields_CollectionChanged;
            }

            if (e.ParentExpandableFieldRecord != null)
            {

                // Each nested level adds two to NestingDepth, a data record and its expandable
                // field record, so halving it gives the level, e.g. NestingDepth 3 gives 3/2 + 1 =
                // 2 and key "lvl2".
                int index = e.ParentExpandableFieldRecord.NestingDepth / 2 + 1;

                FieldLayout newLayout = e.FieldLayout.DataPresenter.FieldLayouts.Where(f => f.Key != null && f.Key.Equals("lvl" + index)).FirstOrDefault();
                if (newLayout == null)
                {
                    newLayout = new FieldLayout { Key = "lvl" + index };
                    // The handler is attached before the fields are added, so every cloned field
                    // gets its PropertyChanged handler through Fields_CollectionChanged.
                    newLayout.Fields.CollectionChanged += Fields_CollectionChanged;
                    foreach (var f in (sender as XamDataGrid).FieldLayouts["lvl0"].Fields)
                    {
                        // Fields are copied by name from lvl0, so every layout has the same
                        // columns at the same indexes, which Field_PropertyChanged depends on.
                        newLayout.Fields.Add(new Field(f.Name));
                    }
                    e.FieldLayout.DataPresenter.FieldLayouts.Add(newLayout);
                }
                e.FieldLayout = newLayout;
            }
        }

        private void Fields_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            // Only the first item of an Add or Remove event is hooked or unhooked.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                (e.NewItems[0] as Field).PropertyChanged += Field_PropertyChanged;
            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                (e.OldItems[0] as Field).PropertyChanged -= Field_PropertyChanged;
            }
        }

        void Field_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "LabelWidthResolved")
                Dispatcher.BeginInvoke((Action)(() =>
                {
                    Field changedField = sender as Field;

                    XamDataGrid grid = (changedField.Owner.DataPresenter as XamDataGrid);
                    int currentDepth = Convert.ToInt32(changedField.Owner.Key.ToString().LastOrDefault().ToString());
                    int layoutIndex = FieldLayoutIndexFromField(changedField, grid);

                    // For the first column, deeper layouts get 17 pixels less per step and
                    // shallower ones 17 more, e.g. width 150 at depth 1 gives lvl2 133, lvl3 116
                    // and lvl0 167, which lines up the right edges past the indentation.
                    if (changedField.Index == 0)
                    {
                        var toLower = grid.FieldLayouts.Where(fl => Convert.ToInt32(fl.Key.ToString().LastOrDefault().ToString()) > currentDepth);
                        List<FieldLayout> lowerFl = toLower.OrderBy(fll => Convert.ToInt32(fll.Key.ToString().LastOrDefault().ToString())).ToList();
                        for (int i = 0; i < lowerFl.Count; i++)
                        {
                            var fl = lowerFl[i];
                            fl.Fields[0].Width = new FieldLength(Math.Abs(changedField.CellWidthResolved - ((i + 1) * 17)));
                        }
                        var toGreater = grid.FieldLayouts.Where(fl => Convert.ToInt32(fl.Key.ToString().LastOrDefault().ToString()) < currentDepth);
                        List<FieldLayout> greaterFl = toGreater.OrderByDescending(fll => Convert.ToInt32(fll.Key.ToString().LastOrDefault().ToString())).ToList();

                        for (int i = 0; i < greaterFl.Count; i++)
                        {
                            var fl = greaterFl[i];
                            fl.Fields[0].Width = new FieldLength(Math.Abs(changedField.CellWidthResolved + ((i + 1) * 17)));
                        }
                    }
                    else
                        for (int i = 0; i < grid.FieldLayouts.Count; i++)
                        {
                            if (i != layoutIndex)
                            {
                                Field relatedField = grid.FieldLayouts[i].Fields[changedField.Index];
                                relatedField.Width = new FieldLength(changedField.CellWidthResolved);
                            }
                        }
                }), DispatcherPriority.Background);
        }

        /// <summary>
        /// Returns the position in grid.FieldLayouts of the layout that contains the field, or -1
        /// when no layout contains it.
        /// </summary>
        public int FieldLayoutIndexFromField(Field f, XamDataGrid grid)
        {
            int index = -1;
            for (int i = 0; i < grid.FieldLayouts.Count; i++)
            {
                /*Fieldlayout.Fields contains the object*/
                if (grid.FieldLayouts[i].Fields.Contains(f))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Hides the Date and Description columns in every layout as it is initialized, including
        /// the lvl layouts created at run time.
        /// </summary>
        private void XamDataGrid_FieldLayoutInitialized(object sender, Infragistics.Windows.DataPresenter.Events.FieldLayoutInitializedEventArgs e)
        {
            foreach (var item in e.FieldLayout.Fields)
            {
                if (item.Name == "Date")
                {
                    item.Visibility = System.Windows.Visibility.Collapsed;
                }
                if (item.Name == "Description")
                {
                    item.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }
    }
}
