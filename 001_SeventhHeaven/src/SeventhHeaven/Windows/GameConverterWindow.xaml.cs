/*
 * Code-behind for a WPF window with no behaviour beyond its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace SeventhHeaven.Windows
{
    /// <summary>
    /// Interaction logic for GameConverterWindow.xaml
    /// </summary>
    public partial class GameConverterWindow : Window
    {
        public GameConverterWindow()
        {
            // Loads the XAML layout; named controls stay null until this runs.
            this.InitializeComponent();
        }
    }
}
