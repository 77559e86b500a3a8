/*
 * Fills the window with the display name and the running assembly's version, and opens a clicked
 * link in the system's default handler. The name comes from CForLaunchUp.m_AppNameView, which
 * funToLoadSettings or an activation has already set.
 */
using Kernel_Document_Converter;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Navigation;

namespace JalnoRa
{
    /// <summary>
    /// The program's name, version and website.
    /// </summary>
    public partial class About : Window
    {
        public About()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Title = CForLaunchUp.m_AppNameView;
            tb_Name.Text = CForLaunchUp.m_AppNameView;
            tb_Version.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // UseShellExecute = true lets the shell open the address in the default browser.
                // On .NET Core and later it defaults to false, and starting a URL that way throws.
                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
                e.Handled = true;
            }
            catch (Exception ex)
            {
                // A failure leaves e.Handled false and is only reported, not rethrown.
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
