/*
 * Shows a wait window with the same theme-coloured canvas and spinning image as ViewWait. Its
 * rotation loop uses the synchronous Dispatcher.Invoke, so each 5 ms step waits until the UI
 * thread has applied the angle. Closing is never refused and only clears the rotation flag. The
 * class also provides FindFiles, which collects files matching a semicolon-separated pattern list
 * under a folder or a drive root and checks m_bStop between top-level subfolders. Its Stop button
 * sets Add_Source.m_boolCancelSearch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;



namespace JalnoRa
{
    /// <summary>
    /// Interaction logic for ViewWait1.xaml
    /// </summary>
    public partial class ViewWait1 : Window
    {
        Thread m_RotateThread;
        bool m_Rotate = true;
        /// <summary>
        /// Static, so one list is shared by every instance of the window.
        /// </summary>
        public static List<string> m_strSearchedFiles = new List<string>();
        /// <summary>
        /// Read by FindFiles before each top-level subfolder of a drive root. The non-root branch
        /// never reads it.
        /// </summary>
        public bool m_bStop;
        public string m_searchPattern = "";
        public string m_directoryPath = "";
        public ViewWait1()
        {
            InitializeComponent();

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
            // Ending the loop is all closing does, and the close is never cancelled.
            m_Rotate = false;
        }
        void keepRotating()
        {
            int i;

            try
            {
                i = 0;

                while (m_Rotate == true)
                {
                    Thread.Sleep(5);
                    // Invoke blocks until the UI thread has run the action, so i is read before it
                    // changes and angles are applied in order. While the UI thread is busy, this
                    // thread waits as well.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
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

                    // Wraps the same way as ViewWait: 0 to 360 on the first pass, then 1 to 360
                    // repeatedly.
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

                m_RotateThread = new Thread(keepRotating);
                m_RotateThread.Start();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Returns the matching paths, or null when an outer exception occurs. The "Document Files
        /// |" prefix is stripped, the rest is split on ';', and every piece except the last is
        /// searched. For example, "Document Files |*.doc;*.docx;" yields "*.doc" and "*.docx", and
        /// the empty last piece is skipped. A pattern that does not end with ';' therefore loses
        /// its last piece.
        /// </summary>
        public string[] FindFiles(string directoryPath, string searchPattern)
        {
            List<string> sourceFiles = new List<string>();
            string[] foundFiles;
            try
            {
                searchPattern = searchPattern.Replace("Document Files |", "");
                // Drive-root case, such as "C:\": the path equals its own root and matches a
                // drive's root directory. Each subfolder is then searched in its own try block, so
                // an error in one folder does not stop the others.
                if (Path.GetPathRoot(directoryPath) == directoryPath && DriveInfo.GetDrives().Any(d => d.RootDirectory.FullName == directoryPath))
                {
                    // In this branch the whole combined pattern string goes to GetFiles unsplit,
                    // and only the root's own files are scanned.
                    sourceFiles.AddRange(Directory.GetFiles(directoryPath, searchPattern));
                    string[] subDirs = Directory.GetDirectories(directoryPath);
                    foreach (string folder in subDirs)
                    {
                        // The stop request is honoured only between top-level subfolders, so a
                        // subfolder already being searched runs to the end.
                        if (m_bStop == true)
                        {
                            break;
                        }

                        try
                        {
                            // IgnoreInaccessible skips unreadable folders instead of throwing, and
                            // RecurseSubdirectories searches the whole subtree.
                            EnumerationOptions options = new EnumerationOptions() { IgnoreInaccessible = true, RecurseSubdirectories = true };
                            string[] pats = searchPattern.Split(';');
                            for (int t = 0; t < pats.Length - 1; t++)
                            {
                                sourceFiles.AddRange(Directory.GetFiles(folder, pats[t], options));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Messages mentioning "denied" or a thread abort are dropped silently.
                            // The filter matches on message text, so it depends on the wording of
                            // the runtime's messages.
                            if (!ex.Message.Contains("denied") && !ex.Message.Contains("Thread was being aborted."))
                            {
                                MessageBox.Show(ex.Message, Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                    }
                }
                else
                {
                    // Any other path gets one recursive search per pattern piece, with no stop
                    // check.
                    EnumerationOptions options = new EnumerationOptions() { IgnoreInaccessible = true, RecurseSubdirectories = true };
                    string[] pats = searchPattern.Split(';');
                    for (int t = 0; t < pats.Length - 1; t++)
                    {
                        sourceFiles.AddRange(Directory.GetFiles(directoryPath, pats[t], options));
                    }
                }

                foundFiles = sourceFiles.ToArray();
            }
            catch (Exception ex)
            {
                if (!ex.Message.Contains("Thread was being aborted."))
                {
                    MessageBox.Show(ex.Message, Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Error);
                }

                // Any results gathered before the failure are discarded, and null is returned.
                foundFiles = null;
            }
            return foundFiles;
        }
        private void b_Stop_Click(object sender, RoutedEventArgs e)
        {
            // Signals cancellation through the static Add_Source flag. This window's own m_bStop
            // is left unchanged.
            Add_Source.m_boolCancelSearch = true;
        }
    }
}
