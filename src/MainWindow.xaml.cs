/*
 * Main window that passes its save and load button clicks to the hosted mainUserControl, which
 * does the actual work.
 */
using System.Windows;

namespace InterstellarWar
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void saveButton_Click(object sender, RoutedEventArgs e)
        {
            // Saving is left entirely to the control; this handler checks no result and catches no
            // errors.
            mainUserControl.verb_save();
        }

        private void loadButton_Click(object sender, RoutedEventArgs e)
        {
            mainUserControl.LoadGame();
        }
    }
}
