/*
 * Shows a search window that runs FindFiles on a background thread once it loads, using
 * m_directoryPath and m_searchPattern. Callers must set those two fields before the window loads.
 * The result is stored in the static m_strSearchedFiles, as an empty list if the search failed,
 * and the window then closes itself through the UI dispatcher. The Stop button sets m_bStop, which
 * the search checks between top-level subfolders of a drive root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;



namespace JalnoRa
{
    /// <summary>
    /// Interaction logic for Waiting.xaml
    /// </summary>
    public partial class Waiting : Window
    {
        /// <summary>
        /// Static, so the result stays readable after the window closes. Each search replaces the
        /// list rather than adding to it.
        /// </summary>
        public static List<string> m_strSearchedFiles = new List<string>();
        /// <summary>
        /// Set by the UI thread through the Stop button and read by the search thread.
        /// </summary>
        public bool m_bStop;
        public string m_searchPattern = "";
        public string m_directoryPath = "";
        public Waiting()
        {
            InitializeComponent();


        }

        public string[] FindFiles(string directoryPath, string searchPattern)
        {
            List<string> sourceFiles = new List<string>();
            string[] foundFiles;
            try
            {
                searchPattern = searchPattern.Replace("Document Files |", "");
                if (Path.GetPathRoot(directoryPath) == directoryPath && DriveInfo.GetDrives().Any(d => d.RootDirectory.FullName == directoryPath))
                {
                    // Root-level files are matched one pattern piece at a time, under the same
                    // trailing ';' rule. For example, "*.pdf;" gives the single piece "*.pdf".
                    string[] rootPats = searchPattern.Split(';');
                    for (int t = 0; t < rootPats.Length - 1; t++)
                    {
                        sourceFiles.AddRange(Directory.GetFiles(directoryPath, rootPats[t]));
                    }
                    string[] subDirs = Directory.GetDirectories(directoryPath);
                    foreach (string folder in subDirs)
                    {
                        if (m_bStop == true)
                        {
                            // Takes effect only at the next top-level subfolder, so a subfolder
                            // whose search has started runs to completion.
                            break;
                        }

                        try
                        {
                            // IgnoreInaccessible skips unreadable folders, and
                            // RecurseSubdirectories covers each subfolder's whole tree.
                            EnumerationOptions options = new EnumerationOptions() { IgnoreInaccessible = true, RecurseSubdirectories = true };
                            string[] pats = searchPattern.Split(';');
                            for (int t = 0; t < pats.Length - 1; t++)
                            {
                                sourceFiles.AddRange(Directory.GetFiles(folder, pats[t], options));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Access-denied and thread-abort messages are suppressed. Any other
                            // error in one subfolder is shown, and the search moves on to the next
                            // subfolder.
                            if (!ex.Message.Contains("denied") && !ex.Message.Contains("Thread was being aborted."))
                            {
                                MessageBox.Show(ex.Message, Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                    }
                }
                else
                {
                    // A path that is not a drive root gets one recursive search per pattern piece
                    // and never checks m_bStop.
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

                // Null signals failure, and Window_Loaded turns it into an empty list.
                foundFiles = null;
            }
            return foundFiles;
        }
        private void b_Stop_Click(object sender, RoutedEventArgs e)
        {
            // Has no effect on a search of a path that is not a drive root.
            m_bStop = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The search runs off the UI thread so the window can still respond, for example
                // to the Stop button.
                Thread thread = new Thread(() =>
                {
                    try
                    {
                        // The ?? operator turns a failed search's null into an empty array, so the
                        // stored list is empty rather than null.
                        m_strSearchedFiles = (FindFiles(m_directoryPath, m_searchPattern) ?? new string[0]).ToList();
                        // Close has to run on the UI thread that owns the window, which is why it
                        // is dispatched there.
                        Application.Current.Dispatcher.Invoke(delegate
                        {
                            try
                            {
                                Close();
                            }
                            catch (Exception)
                            {
                            }
                        });
                    }
                    catch (Exception)
                    {
                    }
                });
                thread.Start();
            }
            catch (Exception)
            {
            }
        }
    }
}
