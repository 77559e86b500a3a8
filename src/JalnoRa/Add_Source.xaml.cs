/*
 * Lets the user pick source documents for conversion, either as individual files from an open-file
 * dialog or by searching a chosen folder and its subfolders. The twenty format check boxes are
 * turned into one semicolon-separated pattern string that starts with "Document Files |"; the file
 * dialog uses it as its filter, and the folder search uses it, with the prefix removed, as its
 * list of search patterns. The folder search runs on a worker thread through
 * funToSearchFilesAndAdd and FindFiles while a modal wait window blocks the click handler, and the
 * worker closes that window when it is done. Chosen paths go into the static m_ChoosedFile list,
 * which outlives the window. The Add button sets m_Choosed before closing, and Window_Closing
 * empties the list unless that flag is set, so closing the window any other way leaves no
 * selection behind.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.IO;
using System.ComponentModel;
using Kernel_Document_Converter;

namespace JalnoRa
{
    public partial class Add_Source : Window
    {
        /// <summary>
        /// Static, so it is shared by every instance and can be read after the window has closed.
        /// Each browse empties it before filling it, the folder search replaces it with a new list,
        /// and Window_Closing empties it when the user leaves without confirming.
        /// </summary>
        public static List<string> m_ChoosedFile = new List<string>();
        /// <summary>
        /// Set only by the Add button just before Close; Window_Closing reads it to decide whether
        /// to keep m_ChoosedFile.
        /// </summary>
        public bool m_Choosed = false;
        /// <summary>
        /// Written by the folder-browse handler before the worker thread starts, and read by that
        /// thread as the search root.
        /// </summary>
        string m_directoryPath = "";
        /// <summary>
        /// Holds the full filter string, still carrying its "Document Files |" prefix; FindFiles
        /// removes the prefix itself.
        /// </summary>
        string m_searchPattern = "";
        /// <summary>
        /// Cancel flag for the folder search. It is reset to false before each search, and
        /// FindFiles stops starting new folders or patterns once it is true. Results already
        /// gathered are kept. It is public static so it can be raised from outside this window.
        /// </summary>
        public static bool m_boolCancelSearch = false;
        /// <summary>
        /// The modal wait window shown during a folder search; the worker thread closes it through
        /// the dispatcher.
        /// </summary>
        private ViewWait1 m_WaitWindow;
        public Add_Source()
        {
            InitializeComponent();
            // Theme names are compared exactly and are case-sensitive. Any value that is not
            // "Orange", "Dark", "Fuchsia" or "Green", null included, falls through to the blue
            // default in the last branch.
            if (CForLaunchUp.m_Theme == "Orange")
            {
                label_Change.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(249, 182, 131));
                b_AddFile.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 244, 237));
                b_AddFile.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(137, 77, 21));
                b_AddFile.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(249, 182, 131));
            }
            else if (CForLaunchUp.m_Theme == "Dark")
            {
                label_Change.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(66, 66, 66));
                b_AddFile.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(240, 240, 240));
                b_AddFile.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(66, 66, 66));
                b_AddFile.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(66, 66, 66));
            }
            else if (CForLaunchUp.m_Theme == "Fuchsia")
            {
                label_Change.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(241, 176, 235));
                b_AddFile.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(251, 240, 249));
                b_AddFile.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(127, 74, 126));
                b_AddFile.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(241, 176, 235));
            }
            else if (CForLaunchUp.m_Theme == "Green")
            {
                label_Change.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(165, 212, 141));
                b_AddFile.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(238, 250, 231));
                b_AddFile.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(64, 105, 45));
                b_AddFile.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(165, 212, 141));
            }
            else
            {
                label_Change.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(41, 128, 185));
                b_AddFile.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(240, 247, 255));
                b_AddFile.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(41, 128, 185));
                b_AddFile.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(41, 128, 185));
            }
        }

        /// <summary>
        /// Confirms the selection. With an empty list it shows a warning and leaves the window
        /// open; otherwise the window closes with the list kept.
        /// </summary>
        private void b_AddFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (m_ChoosedFile.Count == 0)
                {
                    MessageBox.Show(this, "Please add choose source file first", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    // This must be set before Close, because Close raises Window_Closing, which
                    // would otherwise clear the list the caller is about to read.
                    m_Choosed = true;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Builds the filter by appending "*.ext;" for each ticked box, in the fixed order of these
        /// checks rather than the order they were ticked. For example, with XPS and PDF ticked the
        /// result is "Document Files |*.xps;*.pdf;". There is always a trailing semicolon, and if
        /// nothing is ticked the result is just the bare prefix, which both browse handlers test
        /// for.
        /// </summary>
        public string funToReturnSearchFilter()
        {
            string strFilter = "Document Files |";
            if (rXPS.IsChecked == true)
            {
                strFilter = strFilter + "*.xps" + ";";
            }
            if (rOXPS.IsChecked == true)
            {
                strFilter = strFilter + "*.oxps" + ";";
            }
            if (rTXT.IsChecked == true)
            {
                strFilter = strFilter + "*.txt" + ";";
            }
            if (rXLSX.IsChecked == true)
            {
                strFilter = strFilter + "*.xlsx" + ";";
            }
            if (rXLS.IsChecked == true)
            {
                strFilter = strFilter + "*.xls" + ";";
            }
            if (rODS.IsChecked == true)
            {
                strFilter = strFilter + "*.ods" + ";";
            }
            if (rPPTX.IsChecked == true)
            {
                strFilter = strFilter + "*.pptx" + ";";
            }
            if (rPPT.IsChecked == true)
            {
                strFilter = strFilter + "*.ppt" + ";";
            }
            if (rCSV.IsChecked == true)
            {
                strFilter = strFilter + "*.csv" + ";";
            }
            if (rHTML.IsChecked == true)
            {
                strFilter = strFilter + "*.html" + ";";
            }
            if (rMHTML.IsChecked == true)
            {
                strFilter = strFilter + "*.mhtml" + ";";
            }
            if (rXHTML.IsChecked == true)
            {
                strFilter = strFilter + "*.xhtml" + ";";
            }
            if (rEPUB.IsChecked == true)
            {
                strFilter = strFilter + "*.epub" + ";";
            }
            if (rODG.IsChecked == true)
            {
                strFilter = strFilter + "*.odg" + ";";
            }
            if (rPDF.IsChecked == true)
            {
                strFilter = strFilter + "*.pdf" + ";";
            }
            if (rDOCX.IsChecked == true)
            {
                strFilter = strFilter + "*.docx" + ";";
            }
            if (rDOC.IsChecked == true)
            {
                strFilter = strFilter + "*.doc" + ";";
            }
            if (rODT.IsChecked == true)
            {
                strFilter = strFilter + "*.odt" + ";";
            }
            if (rRTF.IsChecked == true)
            {
                strFilter = strFilter + "*.rtf" + ";";
            }
            if (rMOBI.IsChecked == true)
            {
                strFilter = strFilter + "*.mobi" + ";";
            }
            return strFilter;
        }

        /// <summary>
        /// File mode: resets both path labels and the selection, then opens a multi-select dialog
        /// limited to the ticked formats.
        /// </summary>
        private void b_FileBrowse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                tx_FileBrowse.Foreground = System.Windows.Media.Brushes.LightGray;
                tx_Folder.Foreground = System.Windows.Media.Brushes.LightGray;
                tx_Folder.Text = "Efficiently locate and select source files from any location on your PC";
                tx_FileBrowse.Text = "Quickly select files directly from your drive or specific folder for conversion";
                // Clearing first keeps an earlier file or folder selection from mixing in; if the
                // dialog is then cancelled, the list stays empty.
                m_ChoosedFile.Clear();
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Multiselect = true;
                openFileDialog.Filter = funToReturnSearchFilter();
                // An unchanged prefix means no format is ticked, so the dialog is never shown.
                if (openFileDialog.Filter == "Document Files |")
                {
                    MessageBox.Show(this, "Please select at least one type of Source.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                // ShowDialog returns true only when the user confirms; a cancel skips adding files
                // and leaves the list empty.
                if (openFileDialog.ShowDialog() == true)
                {
                    foreach (var item in openFileDialog.FileNames)
                    {
                        m_ChoosedFile.Add(item);
                    }
                    if (openFileDialog.FileNames.Length > 0)
                    {
                        tx_FileBrowse.Foreground = System.Windows.Media.Brushes.Black;
                        // The label shows only FileName, which is the first selected path, even
                        // when several files were chosen.
                        tx_FileBrowse.Text = openFileDialog.FileName;
                    }
                    else
                    {
                        tx_FileBrowse.Foreground = System.Windows.Media.Brushes.LightGray;
                        tx_FileBrowse.Text = "Quickly select files directly from your drive or specific folder for conversion";
                    }
                }
                // The Add button is enabled only when something was chosen. m_ChoosedTypeFile is
                // set to true here for file mode, while the folder path sets it to false.
                if (m_ChoosedFile.Count > 0)
                {
                    MainHomePage.m_ChoosedTypeFile = true;
                    b_AddFile.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Returns the paths under directoryPath that match the ticked patterns, or null if the
        /// outer search throws. After the prefix is removed, the string is split on ';'. Because of
        /// the trailing semicolon the last element is empty, so the loops stop at Length - 1. For
        /// example, "*.xps;*.pdf;" becomes ["*.xps", "*.pdf", ""], which gives two searches.
        /// Results are appended pattern by pattern and are not deduplicated.
        /// </summary>
        public string[] FindFiles(string directoryPath, string searchPattern)
        {
            List<string> sourceFiles = new List<string>();
            string[] foundFiles;
            try
            {
                searchPattern = searchPattern.Replace("Document Files |", "");
                // Drive-root case: the path equals its own root and also matches the root
                // directory of a drive. Files directly in the root are searched without recursion.
                // Each top-level folder is then searched recursively on its own, so an exception
                // in one folder is caught there and the other folders are still searched.
                if (System.IO.Path.GetPathRoot(directoryPath) == directoryPath && DriveInfo.GetDrives().Any(d => d.RootDirectory.FullName == directoryPath))
                {
                    string[] rootPatterns = searchPattern.Split(';');
                    for (int k = 0; k < rootPatterns.Length - 1; k++)
                    {
                        sourceFiles.AddRange(Directory.GetFiles(directoryPath, rootPatterns[k]));
                    }
                    string[] directories = Directory.GetDirectories(directoryPath);
                    foreach (string folder in directories)
                    {
                        if (m_boolCancelSearch)
                        {
                            break;
                        }
                        try
                        {
                            // IgnoreInaccessible skips entries that cannot be read during the
                            // recursive walk instead of throwing, and RecurseSubdirectories makes
                            // a single GetFiles call cover the whole subtree.
                            EnumerationOptions options = new EnumerationOptions
                            {
                                IgnoreInaccessible = true,
                                RecurseSubdirectories = true
                            };
                            string[] patterns = searchPattern.Split(';');
                            for (int j = 0; j < patterns.Length - 1; j++)
                            {
                                // Checked before every pattern, so a cancel takes effect after the
                                // current GetFiles call finishes; the outer loop then stops at the
                                // next folder.
                                if (m_boolCancelSearch)
                                {
                                    break;
                                }
                                sourceFiles.AddRange(Directory.GetFiles(folder, patterns[j], options));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Messages containing "denied" or the thread-abort text are dropped
                            // quietly. Any other failure shows an error box with no owner window,
                            // and the search then moves on to the next folder.
                            if (!ex.Message.Contains("denied") && !ex.Message.Contains("Thread was being aborted."))
                            {
                                MessageBox.Show(ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                    }
                }
                else
                {
                    // Any other folder gets one recursive GetFiles pass per pattern, and there is
                    // no per-folder error handling here, so any exception falls to the outer
                    // catch.
                    EnumerationOptions options = new EnumerationOptions
                    {
                        IgnoreInaccessible = true,
                        RecurseSubdirectories = true
                    };
                    string[] patterns = searchPattern.Split(';');
                    for (int j = 0; j < patterns.Length - 1; j++)
                    {
                        if (m_boolCancelSearch)
                        {
                            break;
                        }
                        sourceFiles.AddRange(Directory.GetFiles(directoryPath, patterns[j], options));
                    }
                }
                // Reached only if nothing threw, so the caller receives every match gathered, in
                // pattern order.
                foundFiles = sourceFiles.ToArray();
            }
            catch (Exception ex)
            {
                // On an outer failure the partial results are discarded and null is returned;
                // funToSearchFilesAndAdd replaces null with an empty array.
                if (!ex.Message.Contains("Thread was being aborted."))
                {
                    MessageBox.Show(ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                foundFiles = null;
            }
            return foundFiles;
        }

        /// <summary>
        /// Worker-thread body for the folder search. It runs FindFiles with the fields set by the
        /// click handler and stores the result as a new m_ChoosedFile list, which is empty when the
        /// search returned null. It then closes the wait window, which lets the blocked ShowDialog
        /// in b_FolderBrowse_Click return.
        /// </summary>
        public void funToSearchFilesAndAdd()
        {
            try
            {
                m_ChoosedFile = (FindFiles(m_directoryPath, m_searchPattern) ?? new string[0]).ToList();
                // The wait window belongs to the UI thread, so it has to be closed through the
                // dispatcher rather than directly from this worker thread.
                Application.Current.Dispatcher.Invoke(delegate
                {
                    try
                    {
                        m_WaitWindow.Close();
                    }
                    catch (Exception)
                    {
                    }
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Folder mode: resets the labels and selection, checks that at least one format is ticked,
        /// asks for a single folder, then searches it in the background behind a modal wait window.
        /// </summary>
        private void b_FolderBrowse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                tx_FileBrowse.Foreground = System.Windows.Media.Brushes.LightGray;
                tx_Folder.Foreground = System.Windows.Media.Brushes.LightGray;
                tx_Folder.Text = "Efficiently locate and select source files from any location on your PC";
                tx_FileBrowse.Text = "Quickly select files directly from your drive or specific folder for conversion";
                m_ChoosedFile.Clear();
                // Stored in a field because the worker thread reads it; the bare-prefix test below
                // stops the folder dialog from opening when nothing is ticked.
                m_searchPattern = funToReturnSearchFilter();
                if (m_searchPattern == "Document Files |")
                {
                    MessageBox.Show(this, "Please select at least one type of Source.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                OpenFolderDialog openFolderDialog = new OpenFolderDialog();
                openFolderDialog.Multiselect = false;
                if (openFolderDialog.ShowDialog() == true)
                {
                    if (System.IO.Path.GetPathRoot(openFolderDialog.FolderName) == openFolderDialog.FolderName)
                    {
                        DriveInfo.GetDrives().Any(d => d.RootDirectory.FullName == openFolderDialog.FolderName);
                    }
                    m_ChoosedFile.Clear();
                    m_directoryPath = openFolderDialog.FolderName;
                    // Cleared so that a cancel left over from an earlier search does not end this
                    // one at once.
                    m_boolCancelSearch = false;
                    // The search runs on its own thread. ShowDialog below blocks this handler, but
                    // the window keeps pumping messages until the worker closes the wait window.
                    Thread thread = new Thread(funToSearchFilesAndAdd);
                    thread.Start();
                    m_WaitWindow = new ViewWait1();
                    m_WaitWindow.Owner = this;
                    m_WaitWindow.ShowDialog();
                    // Runs only after the wait window has closed, by which point the worker has
                    // stored its results. An empty result shows "No File Found." and leaves Add as
                    // it was.
                    if (m_ChoosedFile.Count > 0)
                    {
                        tx_Folder.Foreground = System.Windows.Media.Brushes.Black;
                        tx_Folder.Text = openFolderDialog.FolderName;
                        // false marks a folder selection, as opposed to the true set by the file
                        // dialog path.
                        MainHomePage.m_ChoosedTypeFile = false;
                        b_AddFile.IsEnabled = true;
                    }
                    else
                    {
                        tx_Folder.Foreground = System.Windows.Media.Brushes.LightGray;
                        tx_Folder.Text = "Efficiently locate and select source files from any location on your PC";
                        MessageBox.Show(this, "No File Found.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in this handler is shown as an information box, and the selection
                // state is whatever had been reached before the exception.
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Clears the shared list unless the Add button confirmed it, so closing by the title bar
        /// or any other way leaves callers with no files.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                if (!m_Choosed)
                {
                    m_ChoosedFile.Clear();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Clicking the text beside a format ticks its check box. It only ticks and never unticks,
        /// so a second click leaves the box checked. The handlers below do the same for their own
        /// formats.
        /// </summary>
        private void l_XPS_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rXPS.IsChecked != true)
                {
                    rXPS.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_OXPS_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rOXPS.IsChecked != true)
                {
                    rOXPS.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_TXT_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rTXT.IsChecked != true)
                {
                    rTXT.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_XLSX_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rXLSX.IsChecked != true)
                {
                    rXLSX.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Ticking XLS adds "*.xls" to the filter independently of XLSX; each format is a separate
        /// box.
        /// </summary>
        private void l_XLS_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rXLS.IsChecked != true)
                {
                    rXLS.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_ODS_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rODS.IsChecked != true)
                {
                    rODS.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_PPTX_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rPPTX.IsChecked != true)
                {
                    rPPTX.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_PPT_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rPPT.IsChecked != true)
                {
                    rPPT.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_CSV_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rCSV.IsChecked != true)
                {
                    rCSV.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_HTML_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rHTML.IsChecked != true)
                {
                    rHTML.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_MHTML_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rMHTML.IsChecked != true)
                {
                    rMHTML.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_XHTML_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rXHTML.IsChecked != true)
                {
                    rXHTML.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_EPUB_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rEPUB.IsChecked != true)
                {
                    rEPUB.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_ODG_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rODG.IsChecked != true)
                {
                    rODG.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same pattern for PDF: a label click can only turn the box on.
        /// </summary>
        private void l_PDF_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rPDF.IsChecked != true)
                {
                    rPDF.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_DOCX_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rDOCX.IsChecked != true)
                {
                    rDOCX.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_DOC_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rDOC.IsChecked != true)
                {
                    rDOC.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_ODT_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rODT.IsChecked != true)
                {
                    rODT.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        private void l_RTF_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rRTF.IsChecked != true)
                {
                    rRTF.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// MOBI is the last pattern that funToReturnSearchFilter appends.
        /// </summary>
        private void l_MOBI_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                if (rMOBI.IsChecked != true)
                {
                    rMOBI.IsChecked = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// When raised, this throws away any current selection: it resets both labels, empties the
        /// shared list and disables Add until a new browse succeeds. That makes the user browse
        /// again after changing formats.
        /// </summary>
        private void rDOCX_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                tx_FileBrowse.Foreground = System.Windows.Media.Brushes.LightGray;
                tx_Folder.Foreground = System.Windows.Media.Brushes.LightGray;
                tx_Folder.Text = "Efficiently locate and select source files from any location on your PC";
                tx_FileBrowse.Text = "Quickly select files directly from your drive or specific folder for conversion";
                m_ChoosedFile.Clear();
                b_AddFile.IsEnabled = false;
            }
            catch (Exception)
            {
            }
        }

        private void rXPS_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void rOXPS_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void rTXT_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void rXLSX_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void rXLS_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void rODS_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Ticks all twenty format boxes. Each assignment can raise that box's own Checked handler,
        /// so any handler wired to them runs once per box.
        /// </summary>
        private void chk_SelectAll_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                rXPS.IsChecked = true;
                rOXPS.IsChecked = true;
                rTXT.IsChecked = true;
                rXLSX.IsChecked = true;
                rXLS.IsChecked = true;
                rODS.IsChecked = true;
                rPPTX.IsChecked = true;
                rPPT.IsChecked = true;
                rCSV.IsChecked = true;
                rHTML.IsChecked = true;
                rMHTML.IsChecked = true;
                rXHTML.IsChecked = true;
                rEPUB.IsChecked = true;
                rODG.IsChecked = true;
                rPDF.IsChecked = true;
                rDOCX.IsChecked = true;
                rDOC.IsChecked = true;
                rODT.IsChecked = true;
                rRTF.IsChecked = true;
                rMOBI.IsChecked = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unticks all twenty boxes, after which either browse button reports that no source type
        /// is selected.
        /// </summary>
        private void chk_SelectAll_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                rXPS.IsChecked = false;
                rOXPS.IsChecked = false;
                rTXT.IsChecked = false;
                rXLSX.IsChecked = false;
                rXLS.IsChecked = false;
                rODS.IsChecked = false;
                rPPTX.IsChecked = false;
                rPPT.IsChecked = false;
                rCSV.IsChecked = false;
                rHTML.IsChecked = false;
                rMHTML.IsChecked = false;
                rXHTML.IsChecked = false;
                rEPUB.IsChecked = false;
                rODG.IsChecked = false;
                rPDF.IsChecked = false;
                rDOCX.IsChecked = false;
                rDOC.IsChecked = false;
                rODT.IsChecked = false;
                rRTF.IsChecked = false;
                rMOBI.IsChecked = false;
            }
            catch (Exception)
            {
            }
        }

        private void Window_Loaded(RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The window title comes from the shared application name, the same value used as the
        /// caption of every message box here.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            base.Title = CForLaunchUp.m_AppNameView;
        }
    }
}
