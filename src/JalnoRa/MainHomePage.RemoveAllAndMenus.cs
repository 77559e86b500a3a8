/*
 * Event handlers of the main window that manage the list of queued source files and the menu
 * commands. Removing every file also tears down whichever file is being previewed, either by
 * closing its XPS package or by blanking the web view. Adding files runs the selection dialog and
 * appends any path not yet listed as a themed list button. If nothing is being previewed, it then
 * opens the first listed file in the viewer that suits its extension. Several previews run a
 * worker thread while a modal wait window blocks the handler, and the viewer is bound to the file
 * only once that window closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Threading;
using System.Xml.Linq;
using System.Windows.Media;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using Kernel_Document_Converter;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using System.Windows.Documents;
using System.IO.Packaging;


namespace JalnoRa
{
    public partial class MainHomePage : Window
    {

        #region Remove_and_Removeall_files_listbox

        /// <summary>
        /// Asks for confirmation, then empties l_FileList item by item and resets the preview area
        /// if the file being shown is among those removed. Any exception outside the inner preview
        /// teardown is shown to the user as a warning.
        /// </summary>
        private void btn_RemoveAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (MessageBox.Show(this, "Do you want to remove all Files?", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // Walks the list from its last index down to 0 so that removing an item never
                    // shifts an index still to be visited. With three items the order is 2, 1, 0.
                    for (int l_Count = l_FileList.Count - 1; l_Count >= 0; l_Count--)
                    {
                        Item l_item = l_FileList[l_Count];

                        // The file path is read back from the label inside the button's StackPanel
                        // and compared with the path of the file being previewed.
                        if (funToReturnNameFromStackPanel((StackPanel)l_item.str_Name.Content) == m_ViewedFileOriginal)
                        {
                            try
                            {
                                // The extension is upper-cased before the comparison, so "a.xps"
                                // and "a.OXPS" both take the XPS branch. Every other type was
                                // shown in the web view, which is blanked instead.
                                if ((Path.GetExtension(m_ViewedFileOriginal).ToUpper() == ".XPS") || (Path.GetExtension(m_ViewedFileOriginal).ToUpper() == ".OXPS"))
                                {
                                    if (m_xpdDoc != null)
                                    {
                                        // The Uri is read before Close so that the matching
                                        // PackageStore entry can still be looked up and removed
                                        // afterwards. The null check skips removal when no package
                                        // is registered under that Uri.
                                        Uri str_Uri = m_xpdDoc.Uri;
                                        m_xpdDoc.Close();
                                        if (PackageStore.GetPackage(str_Uri) != null)
                                        {
                                            PackageStore.RemovePackage(str_Uri);
                                        }
                                        // The viewer is detached from the document sequence, and
                                        // the field is cleared so that later code sees no open XPS
                                        // document.
                                        docViewer.Document = null;
                                        m_xpdDoc = null;
                                    }
                                }
                                else
                                {
                                    // Non-XPS previews are shown through the web view, so clearing
                                    // the preview means loading the blank page rather than closing
                                    // a package.
                                    StartWebViewBlank();
                                }

                                // Both paths are reset to empty. menu_Add_Click tests
                                // m_ViewedFileOriginal for "" or null to decide whether to
                                // auto-preview the first newly added file.
                                m_ViewedFileOriginal = "";
                                m_ViewedFile = "";

                                lbl_Previewed_File.ToolTip = null;
                                lbl_Previewed_File.Content = "";
                                TextPageStatus.Text = "Page 0 of 0";
                            }
                            catch (Exception ex)
                            {
                                // Each log entry is a timestamp, "___", the message, a newline,
                                // the stack trace and a separator line. Because the error is only
                                // logged, the loop continues and the item is still removed below.
                                string str_LogMessage = (DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                                WriteLog(str_LogMessage);
                            }
                        }

                        // The item is removed whether or not it was the previewed file and whether
                        // or not the teardown above failed.
                        l_FileList.Remove(l_item);
                    }

                    // Both branches refresh the total-file label and call funToUpdateSelected.
                    // Only the empty case also unchecks checkFile and disables the two remove
                    // buttons.
                    if (l_FileList.Count > 0)
                    {
                        btn_RemoveAll.IsEnabled = true;
                        btn_RemoveSel.IsEnabled = true;
                        lbl_Added.Content = "Total Files: " + l_FileList.Count.ToString();
                        funToUpdateSelected();
                    }
                    else
                    {
                        // With no files left, checkFile is cleared, so files added later start
                        // with b_Check false unless the user checks it again.
                        checkFile.IsChecked = false;

                        btn_RemoveAll.IsEnabled = false;
                        btn_RemoveSel.IsEnabled = false;
                        lbl_Added.Content = "Total Files: 0";
                        funToUpdateSelected();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-item teardown, such as a cast of the button content
                // failing, are reported in a message box instead of the log.
                MessageBox.Show(this, ex.Message, Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion

        #region About option

        /// <summary>
        /// Opens the upgrade page in the default browser. Any failure to start the process is only
        /// logged.
        /// </summary>
        private void menu_Buy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // UseShellExecute is set to true so that the shell resolves the URL to the
                // registered browser rather than treating it as an executable path.
                System.Diagnostics.Process.Start(new ProcessStartInfo("https://www.converter-vendor.example/document-converter/#Upgrade") { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                string str_LogMessage = (DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                WriteLog(str_LogMessage);
            }
        }

        /// <summary>
        /// Shows the About window modally, owned by this window, so it stays on top and blocks the
        /// main window until closed.
        /// </summary>
        private void menu_About_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Setting Owner before ShowDialog centres and parents the dialog on the main
                // window.
                About w = new About() { Owner = this };
                w.ShowDialog();
            }
            catch (Exception ex)
            {
                string str_LogMessage = (DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                WriteLog(str_LogMessage);
            }
        }

        /// <summary>
        /// Runs the activation dialog modally, then re-reads the launch-up licence flags to update
        /// the menu and title.
        /// </summary>
        private void menu_ActiVate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Activation w = new Activation() { Owner = this };
                w.ShowDialog();

                // The UI switches to the licensed state only when the version is neither free nor
                // expired. If either flag stays set, the Buy item and the title are left
                // unchanged.
                if (!Kernel_Document_Converter.CForLaunchUp.m_bFreeVersion && !Kernel_Document_Converter.CForLaunchUp.m_bExpiredVersion)
                {
                    menu_Buy.Visibility = Visibility.Collapsed;
                    menu_LI.Visibility = Visibility.Visible;
                    this.Title = "Obveza Document Converter";
                }
            }
            catch (Exception ex)
            {
                string str_LogMessage = (DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                WriteLog(str_LogMessage);
            }
        }

        /// <summary>
        /// Opens the usage guide page through the shell in the same way as the Buy item, logging
        /// any failure.
        /// </summary>
        private void menu_Help_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(new ProcessStartInfo("https://www.converter-vendor.example/document-converter/how-to-use.html") { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                string str_LogMessage = (DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                WriteLog(str_LogMessage);
            }
        }
        #endregion

        #region settings_option

        private void menu_Settings_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region toolbar_works

        /// <summary>
        /// Toggles the toolbar checkbox. A null IsChecked is treated like false, so it becomes
        /// true.
        /// </summary>
        private void menu_show_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // IsChecked is a nullable bool, so the comparison is written as "== true" to
                // handle the null state.
                if (ch_ToolBar.IsChecked == true)
                {
                    ch_ToolBar.IsChecked = false;
                }
                else
                {
                    ch_ToolBar.IsChecked = true;
                }
            }
            catch
            {
            }

        }

        #endregion

        #region Exit_option

        /// <summary>
        /// Closes the main window. Any exception raised while the close runs is logged rather than
        /// shown.
        /// </summary>
        private void menu_Exit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }


            catch (Exception ex)
            {
                string str_LogMessage = (DateTime.Now + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n");
                WriteLog(str_LogMessage);
            }
        }

        #endregion

        #region AddFiles

        /// <summary>
        /// Shows the file chooser, appends each newly chosen path to l_FileList, then auto-previews
        /// the first listed file if nothing is currently shown. Any unhandled error is shown as an
        /// information message box.
        /// </summary>
        private void menu_Add_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The paths already in the list are collected before the dialog opens, so
                // duplicates are judged against the list as it stood at that moment.
                List<string> list_file = new List<string>();
                foreach (Item item in l_FileList)
                {
                    list_file.Add(funToReturnNameFromStackPanel((StackPanel)item.str_Name.Content));
                }

                // ShowDialog blocks until the chooser closes. The chosen paths are then read from
                // the static Add_Source.m_ChoosedFile list, not from the dialog instance.
                Add_Source File_Add = new Add_Source() { Owner = this };
                File_Add.ShowDialog();

                // An empty choice returns at once, leaving the counters, buttons and preview
                // untouched.
                if (Add_Source.m_ChoosedFile.Count > 0)
                {
                    foreach (string str_File in Add_Source.m_ChoosedFile)
                    {
                        // The match is an exact, case-sensitive string comparison, so the same
                        // file given with different letter case counts as a new entry.
                        if (!list_file.Contains(str_File))
                        {
                            // The two branches build the same list button and differ only in
                            // b_Check, which copies the state of checkFile.
                            if (checkFile.IsChecked == true)
                            {
                                Button btn = new Button();
                                StackPanel sp = new StackPanel();
                                sp.Orientation = Orientation.Horizontal;
                                Image icon = new Image();
                                // The icon follows the current theme name. Theme values other than
                                // the four named here all fall to the last image.
                                if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Default")
                                {
                                    icon.Source = new BitmapImage(new Uri("/blue.png", UriKind.Relative));
                                }
                                else if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Green")
                                {
                                    icon.Source = new BitmapImage(new Uri("/Green.png", UriKind.Relative));
                                }
                                else if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Orange")
                                {
                                    icon.Source = new BitmapImage(new Uri("/orange.png", UriKind.Relative));
                                }
                                else if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Dark")
                                {
                                    icon.Source = new BitmapImage(new Uri("/dark.png", UriKind.Relative));
                                }
                                else
                                {
                                    // Any unrecognised theme, including null, gets this icon.
                                    icon.Source = new BitmapImage(new Uri("/Fuchsia.png", UriKind.Relative));
                                }

                                // Stretch.None shows the bitmap at its native size inside the row.
                                icon.Stretch = Stretch.None;
                                Label lbl = new Label();
                                lbl.Content = str_File;
                                sp.Children.Add(icon);
                                sp.Children.Add(lbl);
                                btn.HorizontalContentAlignment = HorizontalAlignment.Left;
                                btn.HorizontalAlignment = HorizontalAlignment.Stretch;
                                // FindResource throws if "btn_List_Template" cannot be found, and
                                // that exception is caught by the outer handler.
                                btn.Template = (ControlTemplate)FindResource("btn_List_Template");
                                btn.Content = sp;
                                btn.ToolTip = str_File;
                                // The button's StackPanel content is what
                                // funToReturnNameFromStackPanel later reads the path back from, so
                                // its layout of icon then label must stay in step with that
                                // method.
                                l_FileList.Add(new Item { b_Check = true, str_Name = btn });
                            }
                            else
                            {
                                // Same construction as above, but the new item starts unchecked
                                // because checkFile is not checked.
                                Button btn = new Button();
                                StackPanel sp = new StackPanel();
                                sp.Orientation = Orientation.Horizontal;
                                Image icon = new Image();
                                if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Default")
                                {
                                    icon.Source = new BitmapImage(new Uri("/blue.png", UriKind.Relative));
                                }
                                else if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Green")
                                {
                                    icon.Source = new BitmapImage(new Uri("/Green.png", UriKind.Relative));
                                }
                                else if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Orange")
                                {
                                    icon.Source = new BitmapImage(new Uri("/orange.png", UriKind.Relative));
                                }
                                else if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Dark")
                                {
                                    icon.Source = new BitmapImage(new Uri("/dark.png", UriKind.Relative));
                                }
                                else
                                {
                                    icon.Source = new BitmapImage(new Uri("/Fuchsia.png", UriKind.Relative));
                                }

                                icon.Stretch = Stretch.None;
                                Label lbl = new Label();
                                lbl.Content = str_File;
                                sp.Children.Add(icon);
                                sp.Children.Add(lbl);
                                btn.HorizontalContentAlignment = HorizontalAlignment.Left;
                                btn.HorizontalAlignment = HorizontalAlignment.Stretch;
                                btn.Template = (ControlTemplate)FindResource("btn_List_Template");
                                btn.Content = sp;
                                btn.ToolTip = str_File;
                                // This Add is the only place in this branch where the file joins
                                // the list, with b_Check set to false.
                                l_FileList.Add(new Item { b_Check = false, str_Name = btn });
                            }
                        }
                        else
                        {
                            // A duplicate is skipped silently unless m_ChoosedTypeFile is set, in
                            // which case the user is told it was already added.
                            if (m_ChoosedTypeFile)
                            {
                                MessageBox.Show(this, "File :  " + str_File + "\n is already added. Duplicate files are not allowed.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                        }
                    }
                }
                else
                {
                    // Nothing was chosen, so the preview logic below is skipped.
                    return;
                }
                // After at least one add, the remove buttons are enabled and the total is
                // refreshed. This runs even when every chosen file was a duplicate.
                if (l_FileList.Count > 0)
                {
                    btn_RemoveAll.IsEnabled = true;
                    btn_RemoveSel.IsEnabled = true;
                    lbl_Added.Content = "Total Files: " + l_FileList.Count.ToString();
                    funToUpdateSelected();
                }
                // Auto-preview runs only when no file is being previewed, so adding files never
                // replaces the current preview.
                if (m_ViewedFileOriginal == "" || m_ViewedFileOriginal == null)
                {
                    if (l_FileList.Count > 0)
                    {
                        // Always the first entry of the list is previewed, which is not
                        // necessarily one of the files just added.
                        Item l_item = l_FileList[0];
                        string l_File = funToReturnNameFromStackPanel((StackPanel)l_item.str_Name.Content);
                        if (l_File != null)
                        {
                            // The extension picks the viewer: XPS/OXPS go to the document viewer,
                            // PDF and HTML/XHTML to the web view, and everything else is converted
                            // on a worker thread first.
                            string l_Ext = Path.GetExtension(l_File);
                            if ((l_Ext.ToUpper() == ".OXPS") || (l_Ext.ToUpper() == ".XPS"))
                            {
                                docViewer.Visibility = Visibility.Visible;
                                status_bar.Visibility = Visibility.Visible;
                                PDF_Grid.Visibility = Visibility.Hidden;

                                // In the free or expired state, XPS previews are counted. The
                                // document is loaded only while the stored count is below 100.
                                if (Kernel_Document_Converter.CForLaunchUp.m_bFreeVersion == true || Kernel_Document_Converter.CForLaunchUp.m_bExpiredVersion == true)
                                {

                                    // When the count is 100 or more, this whole block is skipped,
                                    // so the XPS viewer is made visible but no document is bound
                                    // to it.
                                    if (Kernel_Document_Converter.CForLaunchUp.m_ViewCount_Int < 100)
                                    {
                                        try
                                        {
                                            // The key is opened with write access so the view
                                            // count can be updated. Any registry error lands in
                                            // the catch below and is only logged, after which the
                                            // preview still goes ahead.
                                            RegistryKey RKey1 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                                            if (RKey1 == null)
                                            {
                                                // If the key is not under the first path, the
                                                // WOW6432Node path is tried before creating a new
                                                // key.
                                                RKey1 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                                                if (RKey1 == null)
                                                {
                                                    // When neither key exists, one is created under the
                                                    // first path and the counter starts at "1" in the
                                                    // registry and in both static fields.
                                                    RKey1 = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon");
                                                    RKey1.SetValue("ViewCount", "1");
                                                    Kernel_Document_Converter.CForLaunchUp.m_ViewCount = "1";
                                                    Kernel_Document_Converter.CForLaunchUp.m_ViewCount_Int = 1;
                                                }
                                                else
                                                {
                                                    // The string count is parsed and incremented, and
                                                    // the string field and registry value are kept in
                                                    // step with it. For example, "41" becomes 42, and
                                                    // "42" is written back.
                                                    Kernel_Document_Converter.CForLaunchUp.m_ViewCount_Int = int.Parse(Kernel_Document_Converter.CForLaunchUp.m_ViewCount) + 1;
                                                    Kernel_Document_Converter.CForLaunchUp.m_ViewCount = Kernel_Document_Converter.CForLaunchUp.m_ViewCount_Int.ToString();
                                                    RKey1.SetValue("ViewCount", Kernel_Document_Converter.CForLaunchUp.m_ViewCount);
                                                }
                                            }
                                            else
                                            {
                                                Kernel_Document_Converter.CForLaunchUp.m_ViewCount_Int = int.Parse(Kernel_Document_Converter.CForLaunchUp.m_ViewCount) + 1;
                                                Kernel_Document_Converter.CForLaunchUp.m_ViewCount = Kernel_Document_Converter.CForLaunchUp.m_ViewCount_Int.ToString();
                                                RKey1.SetValue("ViewCount", Kernel_Document_Converter.CForLaunchUp.m_ViewCount);
                                            }
                                        }
                                        catch (Exception ex2)
                                        {
                                            string str_LogMessage = (DateTime.Now + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                            WriteLog(str_LogMessage);
                                        }
                                        // The preview is attempted even when the registry update
                                        // above failed, since that error was only logged.
                                        if (l_item.str_Name.Content != null)
                                        {
                                            try
                                            {
                                                // OXPS files are converted on a worker thread first.
                                                // Plain XPS files are opened directly from their own
                                                // path.
                                                if ((Path.GetExtension(funToReturnNameFromStackPanel((StackPanel)l_item.str_Name.Content)).ToUpper() == ".OXPS"))
                                                {
                                                    m_ViewedFileOriginal = funToReturnNameFromStackPanel((StackPanel)l_item.str_Name.Content);
                                                    m_boolConverted = false;
                                                    //thread for converting oxps to xps
                                                    Thread thread1 = new Thread(funToConOXPStoXPS);
                                                    // funToConOXPStoXPS runs on a separate thread while
                                                    // the UI thread shows the modal wait window.
                                                    thread1.Start();

                                                    m_WaitWindow = new ViewWait();
                                                    m_WaitWindow.Owner = this;
                                                    // ShowDialog blocks this handler until the wait
                                                    // window closes, so the XpsDocument below is created
                                                    // only after that point.
                                                    m_WaitWindow.ShowDialog();

                                                    // This branch does not set m_ViewedFile itself, so
                                                    // the path opened is whatever m_ViewedFile holds
                                                    // once the wait window has closed.
                                                    m_xpdDoc = new XpsDocument(m_ViewedFile, FileAccess.Read);
                                                    docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                                                }
                                                else
                                                {
                                                    // For XPS, the viewed path and the original path are
                                                    // the same file.
                                                    m_ViewedFile = funToReturnNameFromStackPanel((StackPanel)l_item.str_Name.Content);
                                                    m_ViewedFileOriginal = m_ViewedFile;

                                                    m_xpdDoc = new XpsDocument(m_ViewedFileOriginal, FileAccess.Read);
                                                    docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                                                }

                                                // Only in the counted free/expired path is the first
                                                // list row selected after loading.
                                                ListData.SelectedIndex = 0;
                                                lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                                lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                            }
                                            catch (Exception ex2)
                                            {
                                                string str_LogMessage = (DateTime.Now + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                                WriteLog(str_LogMessage);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // The licensed path repeats the same XPS/OXPS loading without
                                    // updating the view counter or the list selection.
                                    if (l_item.str_Name.Content != null)
                                    {
                                        try
                                        {
                                            if ((Path.GetExtension(funToReturnNameFromStackPanel((StackPanel)l_item.str_Name.Content)).ToUpper() == ".OXPS"))
                                            {
                                                m_ViewedFileOriginal = funToReturnNameFromStackPanel((StackPanel)l_item.str_Name.Content);
                                                m_boolConverted = false;
                                                //thread for converting oxps to xps
                                                Thread thread1 = new Thread(funToConOXPStoXPS);
                                                thread1.Start();

                                                m_WaitWindow = new ViewWait();
                                                m_WaitWindow.Owner = this;
                                                m_WaitWindow.ShowDialog();

                                                // As in the counted path, the converted path is read
                                                // from m_ViewedFile after the wait window has
                                                // closed.
                                                m_xpdDoc = new XpsDocument(m_ViewedFile, FileAccess.Read);
                                                docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();

                                            }
                                            else
                                            {
                                                m_ViewedFile = funToReturnNameFromStackPanel((StackPanel)l_item.str_Name.Content);
                                                m_ViewedFileOriginal = m_ViewedFile;

                                                m_xpdDoc = new XpsDocument(m_ViewedFileOriginal, FileAccess.Read);
                                                docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                                            }

                                            lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                            lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                        }
                                        catch (Exception ex2)
                                        {
                                            string str_LogMessage = (DateTime.Now + "___" + ex2.Message + "\n" + ex2.StackTrace + "\n______________________________________\n\n\n");
                                            WriteLog(str_LogMessage);
                                        }
                                    }
                                }
                            }
                            else if ((l_Ext.ToUpper() == ".PDF"))
                            {
                                try
                                {
                                    // PDFs are shown in the web view, so the XPS viewer and its
                                    // status bar are hidden and the web view grid is shown.
                                    docViewer.Visibility = Visibility.Hidden;
                                    status_bar.Visibility = Visibility.Hidden;
                                    PDF_Grid.Visibility = Visibility.Visible;
                                    m_ViewedFileOriginal = l_File;
                                    StartWebView(m_ViewedFileOriginal);
                                    lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                    lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                }
                                catch (Exception ex3)
                                {
                                    string str_LogMessage = (DateTime.Now + "___" + ex3.Message + "\n" + ex3.StackTrace + "\n______________________________________\n\n\n");
                                    WriteLog(str_LogMessage);
                                }
                            }
                            else if ((l_Ext.ToUpper() == ".HTML") || (l_Ext.ToUpper() == ".XHTML"))
                            {
                                // m_ViewedFileOriginal is set before the try, so it keeps the HTML
                                // path even if starting the web view throws.
                                m_ViewedFileOriginal = l_File;
                                try
                                {
                                    docViewer.Visibility = Visibility.Hidden;
                                    status_bar.Visibility = Visibility.Hidden;
                                    PDF_Grid.Visibility = Visibility.Visible;
                                    StartWebViewHTML(l_File);
                                    lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                    lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                }
                                catch (Exception ex4)
                                {
                                    string str_LogMessage = (DateTime.Now + "___" + ex4.Message + "\n" + ex4.StackTrace + "\n______________________________________\n\n\n");
                                    WriteLog(str_LogMessage);
                                }
                            }
                            else
                            {
                                // Only Word-type, presentation and spreadsheet extensions are
                                // probed for encryption with the matching Aspose API. Any other
                                // extension, CSV included, is treated as unencrypted.
                                bool bool_Encrypted = false;
                                if ((l_Ext.ToUpper() == ".DOCX") || (l_Ext.ToUpper() == ".DOC") || (l_Ext.ToUpper() == ".ODT"))
                                {
                                    // DetectFileFormat reads the file header, so an unreadable
                                    // file throws here and is caught by the outer handler.
                                    if (Aspose.Words.FileFormatUtil.DetectFileFormat(l_File).IsEncrypted)
                                    {
                                        bool_Encrypted = true;
                                    }
                                }
                                else if ((l_Ext.ToUpper() == ".PPTX") || (l_Ext.ToUpper() == ".PPT"))
                                {
                                    // Presentations are probed through the Aspose.Slides
                                    // presentation info rather than a format detector.
                                    if (Aspose.Slides.PresentationFactory.Instance.GetPresentationInfo(l_File).IsEncrypted)
                                    {
                                        bool_Encrypted = true;
                                    }
                                }
                                else if ((l_Ext.ToUpper() == ".XLSX") || (l_Ext.ToUpper() == ".XLS") || (l_Ext.ToUpper() == ".ODS"))
                                {
                                    // Spreadsheets use Aspose.Cells' own detector, which is
                                    // separate from the Aspose.Words one above.
                                    if (Aspose.Cells.FileFormatUtil.DetectFileFormat(l_File).IsEncrypted)
                                    {
                                        bool_Encrypted = true;
                                    }
                                }

                                if (bool_Encrypted)
                                {
                                    bool bool_ShowOpenPassword = true;
                                    // Each entry of m_filePassword is an array whose first element
                                    // is a file path. A match means a password was already
                                    // supplied, so the prompt is skipped and the static verified
                                    // flag is set.
                                    if (m_filePassword.Count > 0)
                                    {
                                        foreach (string[] strP in m_filePassword)
                                        {
                                            if (strP[0] == l_File)
                                            {
                                                bool_ShowOpenPassword = false;
                                                Preview_Password.m_verified = true;
                                            }
                                        }
                                    }

                                    // The dialog's static state is reset before it opens, so a
                                    // result left over from an earlier prompt cannot mark this
                                    // file as verified.
                                    if (bool_ShowOpenPassword)
                                    {
                                        Preview_Password.m_verified = false;
                                        Preview_Password.m_Remember = true;
                                        Preview_Password.m_verifiedPassword = "";
                                        Preview_Password pass = new Preview_Password() { Owner = this, m_strFile = l_File };
                                        pass.ShowDialog();
                                        // If the user does not verify, the web view is blanked and
                                        // the handler returns with m_ViewedFileOriginal still
                                        // empty, so the next add will try the preview again.
                                        if (Preview_Password.m_verified == false)
                                        {
                                            StartWebViewBlank();
                                            return;
                                        }
                                    }
                                }

                                // m_boolConverted is cleared before the worker starts, which gives
                                // funToPreviewOthers a fresh not-converted state for this file.
                                m_ViewedFileOriginal = l_File;
                                m_boolConverted = false;
                                // funToPreviewOthers runs off the UI thread while the modal wait
                                // window below blocks this handler.
                                Thread thread1 = new Thread(funToPreviewOthers);
                                thread1.Start();

                                m_WaitWindow = new ViewWait();
                                m_WaitWindow.Owner = this;
                                // Once the wait window closes, m_ViewedFile is used as the file to
                                // show, while the label keeps the original path.
                                m_WaitWindow.ShowDialog();

                                // Spreadsheet types, including CSV, are shown as HTML. All other
                                // converted types are loaded through StartWebView.
                                string strExt = Path.GetExtension(l_File).ToUpper();
                                if (strExt.Equals(".XLSX") || strExt.Equals(".XLS")
                                        || strExt.Equals(".CSV") || strExt.Equals(".ODS"))
                                {
                                    try
                                    {
                                        docViewer.Visibility = Visibility.Hidden;
                                        status_bar.Visibility = Visibility.Hidden;
                                        PDF_Grid.Visibility = Visibility.Visible;
                                        // The converted output in m_ViewedFile is loaded, not the
                                        // source spreadsheet itself.
                                        StartWebViewHTML(m_ViewedFile);
                                        lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                        lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                    }
                                    catch (Exception ex4)
                                    {
                                        string str_LogMessage = (DateTime.Now + "___" + ex4.Message + "\n" + ex4.StackTrace + "\n______________________________________\n\n\n");
                                        WriteLog(str_LogMessage);
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        docViewer.Visibility = Visibility.Hidden;
                                        status_bar.Visibility = Visibility.Hidden;
                                        PDF_Grid.Visibility = Visibility.Visible;
                                        // The converted output is shown through StartWebView, the
                                        // same call used for PDF sources.
                                        StartWebView(m_ViewedFile);
                                        lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                        lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                    }
                                    catch (Exception ex4)
                                    {
                                        string str_LogMessage = (DateTime.Now + "___" + ex4.Message + "\n" + ex4.StackTrace + "\n______________________________________\n\n\n");
                                        WriteLog(str_LogMessage);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unhandled errors from the add flow, such as an encryption probe failing, are
                // shown as an information message after any files already appended have stayed in
                // the list.
                MessageBox.Show(this, ex.Message, Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        #endregion
    }
}
