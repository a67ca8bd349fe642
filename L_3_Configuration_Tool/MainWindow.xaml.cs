using L_3_Configuration_Tool.ViewModels;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace L_3_Configuration_Tool
{
    /// <summary>
    /// The main window: one instance of each view model, each the data context of its part.
    /// </summary>
    public partial class MainWindow : Window
    {
        readonly DeviceListViewModel deviceList = new DeviceListViewModel();

        public MainWindow()
        {
            InitializeComponent();
            DataContext = new MainWindowViewModel();
            TopMenu.DataContext = new TopMenuViewModel();
            DeviceList.DataContext = deviceList;
            ConnectionStatus.DataContext = new ConnectionStatusViewModel();
        }

        /// <summary>
        /// SelectedItems cannot be bound, so the grid's selection is handed on here.
        /// </summary>
        void DeviceGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            deviceList.SelectedDevices = DeviceGrid.SelectedItems.Cast<object>().ToArray();
        }
    }
}
