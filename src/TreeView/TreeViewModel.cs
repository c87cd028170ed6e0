/*
 * Holds a single settable Name string, which stays null until assigned.
 */
namespace TreeView
{
    public class TreeViewModel
    {
        #region Properties
        public string Name { get; set; }
        #endregion

        #region Ctor
        public TreeViewModel()
        {
        }
        #endregion
    }

}
