using System.Windows;

namespace TreeView
{
    public partial class App : Application
    {
    }
}
