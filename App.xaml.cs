/*
 * Loads the saved settings and licence state from the registry before the main window opens, so
 * the window starts with them.
 */
using Kernel_Document_Converter;
using System.Windows;

namespace JalnoRa
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            CForLaunchUp.funToLoadSettings();

            MainHomePage mainWindow = new MainHomePage();
            mainWindow.Show();
        }
    }
}
