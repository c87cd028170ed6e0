/*
 * Plain data item for one node of a tree: an id, name, date, description and type, plus a
 * collection of child items of the same class that nests to any depth.
 */
using System;
using System.Collections.ObjectModel;

namespace TreeView
{
    public class Level
    {
        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private String name;
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        private DateTime date;
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        private String description;
        public String Description
        {
            get { return description; }
            set { description = value; }
        }

        private String type;
        public String Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Child items are nested rows; MainWindow leaves it null on the deepest items, and
        /// Record_Loaded hides the expander for records whose item has it null.
        /// </summary>
        private ObservableCollection<Level> childLevel;
        public ObservableCollection<Level> ChildLevel
        {
            get { return childLevel; }
            set { childLevel = value; }
        }
    }
}
