using System.Windows;

namespace GenericLatticeNoiseAlgorithm
{
    /// <summary>
    /// Starts the program and opens MainWindow, as App.xaml names it.
    /// </summary>
    public partial class App : Application
    {
    }
}
