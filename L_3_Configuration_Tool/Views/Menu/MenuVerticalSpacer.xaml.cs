/*
 * Code-behind for a menu spacer control. Its constructor only loads the layout defined in the
 * matching XAML through InitializeComponent.
 */
using L_3_Configuration_Tool.ViewModels;
using System.Windows.Controls;
using System.Windows;

namespace L_3_Configuration_Tool.Views.Menu
{
    /// <summary>
    /// Interaction logic for MenuVerticalSpacer.xaml
    /// </summary>
    public partial class MenuVerticalSpacer : UserControl
    {

        public MenuVerticalSpacer()
        {
            InitializeComponent();
        }
    }
}
