/*
 * Home window code-behind whose only behavior beyond loading its XAML is opening a fixed web
 * address when the logo is right-clicked.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace JalnoRa
{
    /// <summary>
    /// Interaction logic for HomePage.xaml
    /// </summary>
    public partial class HomePage : Window
    {
        public HomePage()
        {
            InitializeComponent();
             
        }
        
        #region Company Logo

        private void comLogo_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // UseShellExecute hands the address to the system's default handler; launch
                // failures are silently ignored.
                Process.Start(new ProcessStartInfo { FileName = "https://free.docconverter.example/document-converter/", UseShellExecute = true });
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
