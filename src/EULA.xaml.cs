/*
 * Code-behind for a WPF dialog whose button accepts it; setting DialogResult to true reports
 * acceptance to the code that showed it with ShowDialog.
 */
using System.Windows;

namespace WelsaTra
{
        /// <summary>
        /// Interaction logic for EULA.xaml
        /// </summary>
        public partial class EULA : Window
        {
                public EULA()
                {
                        InitializeComponent();
                }

                private void button_Click(object sender, RoutedEventArgs e)
                {
                        this.DialogResult = true;
                        this.Close();
                }
        }
}
