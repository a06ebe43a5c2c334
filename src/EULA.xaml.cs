using Rhino.UI;
using System.Windows;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Windows.Media;
using System.Windows.Controls;
using Color = System.Windows.Media.Color;
using Image = System.Windows.Controls.Image;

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

                /// <summary>
                /// Only this button makes ShowDialog report acceptance. Closing the window any
                /// other way leaves DialogResult unset.
                /// </summary>
                private void button_Click(object sender, RoutedEventArgs e)
                {
                        this.DialogResult = true;
                        this.Close();
                }
        }
}
