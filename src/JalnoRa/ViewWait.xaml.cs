/*
 * Shows a wait window whose canvas colour follows the shared theme setting. Once the window loads,
 * it spins an image from a background thread by queuing a new rotation angle on the UI dispatcher
 * every 5 ms. The window refuses to close until MainHomePage.m_boolConverted is true. After that,
 * closing clears the rotation flag that ends the spinning loop.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;



namespace JalnoRa
{
    /// <summary>
    /// Interaction logic for ViewWait.xaml
    /// </summary>
    public partial class ViewWait : Window
    {
        /// <summary>
        /// Runs keepRotating and is started in Window_Loaded.
        /// </summary>
        Thread m_RotateThread;
        /// <summary>
        /// The loop condition in keepRotating, written by the UI thread and read by the rotation
        /// thread. Clearing it ends the loop.
        /// </summary>
        bool m_Rotate = true;
        public  ViewWait()
        {
            InitializeComponent();

            // Each known theme name picks one colour, and any other name falls through to the last
            // colour.
            if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Orange")
            {
                can_Main.Background = new SolidColorBrush(Color.FromRgb(249, 182, 131));
            }
            else if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Dark")
            {
                can_Main.Background = new SolidColorBrush(Color.FromRgb(66, 66, 66));
            }
            else if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Fuchsia")
            {
                can_Main.Background = new SolidColorBrush(Color.FromRgb(241, 176, 235));
            }
            else if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Green")
            {
                can_Main.Background = new SolidColorBrush(Color.FromRgb(165, 212, 141));
            }
            else
            {
                can_Main.Background = new SolidColorBrush(Color.FromRgb(41, 128, 185));
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // While the conversion has not finished, the user gets a warning and the close is
                // cancelled.
                if (MainHomePage.m_boolConverted == false)
                {
                    MessageBox.Show(this, "Please wait, Thread is working on preview.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Cancel = true;
                }
                else
                {
                    m_Rotate = false;
                    // Blocks the UI thread for a second after the flag is cleared, giving the
                    // rotation thread time to see it.
                    Thread.Sleep(1000);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Runs on m_RotateThread. Every 5 ms it queues an action without waiting for it, then
        /// advances the angle by one degree.
        /// </summary>
        void keepRotating()
        {
            int i;

            try
            {
                i = 0;

                while (m_Rotate == true)
                {
                    Thread.Sleep(5);
                    // The lambda captures the variable i rather than its current value. Because
                    // BeginInvoke does not wait, a queued action may read i after it has already
                    // been advanced.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            // this inner code will run on UI thread
                            RotateTransform rotate = new RotateTransform();
                            rotate.Angle = i;
                            img_Rotate.RenderTransform = rotate;
                        }
                        catch (Exception)
                        {
                        }
                    }));

                    // Angles wrap after 360, so the first pass posts 0 to 360 and each later pass
                    // posts 1 to 360.
                    if (i == 360)
                    {
                        i = 0;
                    }

                    i++;
                }
            }
            catch (Exception)
            {
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {

                this.Title = Kernel_Document_Converter.CForLaunchUp.m_AppNameView;

                // The thread starts only after the window has loaded, so img_Rotate and the
                // dispatcher are ready.
                m_RotateThread = new Thread(keepRotating);
                m_RotateThread.Start();
            }
            catch (Exception)
            {
            }
        }
    }

}
