#pragma warning disable CA1416
using System;
using System.IO;
using System.Threading;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using Aspose.Pdf.Facades;
using Image = System.Windows.Controls.Image;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Orientation = System.Windows.Controls.Orientation;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using MessageBox = System.Windows.MessageBox;
using Path = System.IO.Path;
using Kernel_Document_Converter;


namespace JalnoRa
{
    /// <summary>
    /// Interaction logic for MainHomePage
    /// </summary>
    public partial class MainHomePage : Window
    {
        #region File List Operations

        #region Add Source
        /// <summary>
        /// Adds the paths chosen in the Add_Source dialog to l_FileList, refreshes the count label
        /// and buttons, and previews the first list entry if no file is being previewed. Any
        /// exception not caught by an inner handler, such as one from the Aspose format detection
        /// below, ends the whole handler with a message box showing the exception text.
        /// </summary>
        private void btn_Add_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Snapshot of the paths already in the list, taken before the dialog opens. Paths
                // added by the loop below are not put into this list, so the duplicate check only
                // rejects paths that were listed before the dialog opened.
                List<string> l_FileListOld = new List<string>();
                foreach (Item l_CurrentItemOld in l_FileList)
                {
                    l_FileListOld.Add(funToReturnNameFromStackPanel((StackPanel)l_CurrentItemOld.str_Name.Content));
                }

                // ShowDialog blocks until Add_Source closes, so the dialog's selection is read
                // only afterwards, from its static m_ChoosedFile.
                Add_Source l_AddSource = new Add_Source();
                l_AddSource.Owner = this;
                l_AddSource.ShowDialog();

                // If nothing was chosen the handler returns at once, leaving the counter, buttons
                // and preview untouched.
                if (Add_Source.m_ChoosedFile.Count > 0)
                {
                    for (int i = 0; i < Add_Source.m_ChoosedFile.Count; i++)
                    {
                        if (!l_FileListOld.Contains(Add_Source.m_ChoosedFile[i]))
                        {
                            // Both branches build the same button and differ only in b_Check: a
                            // new item starts checked exactly when checkFile is checked at the
                            // moment it is added.
                            if (checkFile.IsChecked == true)
                            {
                                Button l_NewButton = new Button();
                                StackPanel l_NewStackPanel = new StackPanel();
                                l_NewStackPanel.Orientation = Orientation.Horizontal;

                                Image l_NewImagePanel = new Image();
                                // The row icon follows CForLaunchUp.m_Theme. Any value other than
                                // the four named themes, including null or an empty string, falls
                                // through to the Fuchsia image.
                                if (CForLaunchUp.m_Theme == "Default")
                                {
                                    l_NewImagePanel.Source = new BitmapImage(new Uri(@"/blue.png", UriKind.Relative));
                                }
                                else if (CForLaunchUp.m_Theme == "Green")
                                {
                                    l_NewImagePanel.Source = new BitmapImage(new Uri(@"/Green.png", UriKind.Relative));
                                }
                                else if (CForLaunchUp.m_Theme == "Orange")
                                {
                                    l_NewImagePanel.Source = new BitmapImage(new Uri(@"/orange.png", UriKind.Relative));
                                }
                                else if (CForLaunchUp.m_Theme == "Dark")
                                {
                                    l_NewImagePanel.Source = new BitmapImage(new Uri(@"/dark.png", UriKind.Relative));
                                }
                                else
                                {
                                    l_NewImagePanel.Source = new BitmapImage(new Uri(@"/Fuchsia.png", UriKind.Relative));
                                }
                                // Stretch.None keeps the icon at its natural pixel size instead of
                                // scaling it to the row height.
                                l_NewImagePanel.Stretch = Stretch.None;

                                Label l_NewLabel = new Label();
                                // The full path is both the label text and the tooltip. The path
                                // is what later comparisons use, both the duplicate check and the
                                // match against m_ViewedFileOriginal in the remove handler.
                                l_NewLabel.Content = Add_Source.m_ChoosedFile[i];

                                l_NewStackPanel.Children.Add(l_NewImagePanel);
                                l_NewStackPanel.Children.Add(l_NewLabel);

                                l_NewButton.HorizontalContentAlignment = HorizontalAlignment.Left;
                                l_NewButton.HorizontalAlignment = HorizontalAlignment.Stretch;
                                // FindResource throws if the btn_List_Template key cannot be
                                // resolved, which would end the handler through the outer catch.
                                l_NewButton.Template = (ControlTemplate)FindResource("btn_List_Template");

                                l_NewButton.Content = l_NewStackPanel;
                                l_NewButton.ToolTip = Add_Source.m_ChoosedFile[i];
                                // The Item stores the Button itself in str_Name, so every later
                                // lookup has to cast the button's Content back to a StackPanel to
                                // recover the path.
                                l_FileList.Add(new Item { b_Check = true, str_Name = l_NewButton });
                            }
                            else
                            {
                                Button l_NewButton = new Button();
                                StackPanel l_NewStackPanel = new StackPanel();
                                l_NewStackPanel.Orientation = Orientation.Horizontal;

                                Image l_NewImagePanel = new Image();
                                if (CForLaunchUp.m_Theme == "Default")
                                {
                                    l_NewImagePanel.Source = new BitmapImage(new Uri(@"/blue.png", UriKind.Relative));
                                }
                                else if (CForLaunchUp.m_Theme == "Green")
                                {
                                    l_NewImagePanel.Source = new BitmapImage(new Uri(@"/Green.png", UriKind.Relative));
                                }
                                else if (CForLaunchUp.m_Theme == "Orange")
                                {
                                    l_NewImagePanel.Source = new BitmapImage(new Uri(@"/orange.png", UriKind.Relative));
                                }
                                else if (CForLaunchUp.m_Theme == "Dark")
                                {
                                    l_NewImagePanel.Source = new BitmapImage(new Uri(@"/dark.png", UriKind.Relative));
                                }
                                else
                                {
                                    l_NewImagePanel.Source = new BitmapImage(new Uri(@"/Fuchsia.png", UriKind.Relative));
                                }
                                l_NewImagePanel.Stretch = Stretch.None;

                                Label l_NewLabel = new Label();
                                l_NewLabel.Content = Add_Source.m_ChoosedFile[i];

                                l_NewStackPanel.Children.Add(l_NewImagePanel);
                                l_NewStackPanel.Children.Add(l_NewLabel);

                                l_NewButton.HorizontalContentAlignment = HorizontalAlignment.Left;
                                l_NewButton.HorizontalAlignment = HorizontalAlignment.Stretch;

                                l_NewButton.Template = (ControlTemplate)FindResource("btn_List_Template");
                                l_NewButton.Content = l_NewStackPanel;

                                l_NewButton.ToolTip = Add_Source.m_ChoosedFile[i];
                                l_FileList.Add(new Item { b_Check = false, str_Name = l_NewButton });
                            }
                        }
                        else
                        {
                            // The duplicate notice appears only when m_ChoosedTypeFile is true.
                            // Otherwise duplicate paths are skipped without a message.
                            if(m_ChoosedTypeFile)
                            MessageBox.Show(this, "File :  " + Add_Source.m_ChoosedFile[i] + "\n is already added. Duplicate files are not allowed."
                                , CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                }
                else
                {
                    return;
                }

                // Example: with 3 files already listed and 2 new, non-duplicate paths chosen, the
                // label becomes "Total Files: 5" before funToUpdateSelected runs.
                if (l_FileList.Count > 0)
                {
                    btn_RemoveAll.IsEnabled = true;
                    btn_RemoveSel.IsEnabled = true;
                    lbl_Added.Content = "Total Files: " + l_FileList.Count.ToString();

                    funToUpdateSelected();
                }

                // Auto-preview happens only when no file is currently previewed, for instance
                // after start-up or after the remove handler cleared the preview. It always takes
                // index 0, so it shows the first list entry, which need not be one of the files
                // just added.
                if (m_ViewedFileOriginal == "" || m_ViewedFileOriginal == null)
                {

                    if (l_FileList.Count > 0)
                    {
                        Item l_ItemCurrent = l_FileList[0];
                        string l_NameOnlyFile = funToReturnNameFromStackPanel((StackPanel)l_ItemCurrent.str_Name.Content);

                        if (l_NameOnlyFile != null)
                        {
                            string l_ExtensionFile = Path.GetExtension(l_NameOnlyFile);

                            // Extensions are compared upper-cased, so ".xps", ".Xps" and ".XPS"
                            // all take this branch.
                            if (l_ExtensionFile.ToUpper() == ".OXPS" || l_ExtensionFile.ToUpper() == ".XPS")
                            {
                                #region XPS Operation

                                // XPS content is shown in docViewer with its status bar, and the
                                // web-view grid is hidden.
                                docViewer.Visibility = Visibility.Visible;
                                status_bar.Visibility = Visibility.Visible;
                                PDF_Grid.Visibility = Visibility.Hidden;

                                // In free or expired mode a preview is shown only while
                                // m_ViewCount_Int is below 100, and each such preview adds one to
                                // a count kept in the registry. At 100 or more the viewer is made
                                // visible but no document is loaded.
                                if (CForLaunchUp.m_bFreeVersion || CForLaunchUp.m_bExpiredVersion)
                                {
                                    if (CForLaunchUp.m_ViewCount_Int < 100)
                                    {
                                        #region Free Operation

                                        try
                                        {
                                            // The counter key is opened for writing under HKLM,
                                            // first at the plain path and then at the WOW6432Node
                                            // path. If neither exists, the key is created at the
                                            // plain path with the count set to "1". Example:
                                            // m_ViewCount "41" becomes 42 in m_ViewCount_Int and
                                            // "42" is written back.
                                            RegistryKey RkeyChk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                                            if (!(RkeyChk is null))
                                            {
                                                // int.Parse throws if m_ViewCount is not a whole
                                                // number. That failure, like any registry error, is
                                                // only logged, and the preview below still runs.
                                                CForLaunchUp.m_ViewCount_Int = int.Parse(CForLaunchUp.m_ViewCount) + 1;
                                                CForLaunchUp.m_ViewCount = CForLaunchUp.m_ViewCount_Int.ToString();
                                                RkeyChk.SetValue("ViewCount", CForLaunchUp.m_ViewCount);
                                            }
                                            else
                                            {
                                                RegistryKey RkeyChkSep = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);

                                                if (RkeyChkSep is null)
                                                {
                                                    // Creating the key starts the count at 1 instead of
                                                    // adding to the value held in m_ViewCount.
                                                    RkeyChk = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon");
                                                    RkeyChk.SetValue("ViewCount", "1");
                                                    CForLaunchUp.m_ViewCount = "1";
                                                    CForLaunchUp.m_ViewCount_Int = 1;
                                                }
                                                else
                                                {
                                                    CForLaunchUp.m_ViewCount_Int = int.Parse(CForLaunchUp.m_ViewCount) + 1;
                                                    CForLaunchUp.m_ViewCount = CForLaunchUp.m_ViewCount_Int.ToString();
                                                    RkeyChkSep.SetValue("ViewCount", CForLaunchUp.m_ViewCount);
                                                }

                                            }
                                        }
                                        catch (Exception Ex)
                                        {
                                            string l_ErrorLog = DateTime.Now.ToString() + "___" + Ex.Message + "\n" + Ex.StackTrace + "\n______________________________________\n\n\n";
                                            WriteLog(l_ErrorLog);
                                        }

                                        // The cast yields null when the button's content is not a
                                        // StackPanel instance. In that case nothing is loaded.
                                        if (((StackPanel)l_ItemCurrent.str_Name.Content) != null)
                                        {
                                            try
                                            {
                                                string l_ExtenViewedFile = Path.GetExtension(funToReturnNameFromStackPanel((StackPanel)l_ItemCurrent.str_Name.Content));
                                                // OXPS is not opened directly. funToConOXPStoXPS
                                                // runs on a worker thread, and the modal ViewWait
                                                // blocks this handler until it closes. The thread
                                                // has to start before ShowDialog because ShowDialog
                                                // does not return until the dialog closes. After
                                                // that, m_ViewedFile is opened, so that field must
                                                // name the converted XPS by the time the wait dialog
                                                // closes.
                                                if (l_ExtenViewedFile.ToUpper() == ".OXPS")
                                                {
                                                    m_ViewedFileOriginal = funToReturnNameFromStackPanel((StackPanel)l_ItemCurrent.str_Name.Content);
                                                    // m_boolConverted is reset before the worker starts,
                                                    // so a value left over from an earlier conversion is
                                                    // not seen as this one's result.
                                                    m_boolConverted = false;
                                                    Thread pThrd = new Thread(new ThreadStart(funToConOXPStoXPS));
                                                    pThrd.Start();
                                                    m_WaitWindow = new ViewWait();
                                                    m_WaitWindow.Owner = this;
                                                    m_WaitWindow.ShowDialog();
                                                    m_xpdDoc = new XpsDocument(m_ViewedFile, FileAccess.Read);
                                                    docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                                                }
                                                else
                                                {
                                                    // A plain XPS is loaded as it is, so the loaded path
                                                    // and the displayed source path are the same.
                                                    m_ViewedFile = funToReturnNameFromStackPanel((StackPanel)l_ItemCurrent.str_Name.Content);
                                                    m_ViewedFileOriginal = m_ViewedFile;
                                                    m_xpdDoc = new XpsDocument(m_ViewedFileOriginal, FileAccess.Read);
                                                    docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                                                }

                                                // Only this free-mode path moves the ListData
                                                // selection to the first row.
                                                ListData.SelectedIndex = 0;
                                                lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                                lbl_Previewed_File.Content = m_ViewedFileOriginal;

                                            }
                                            catch (Exception Ex)
                                            {
                                                string l_ErrorLog = DateTime.Now.ToString() + "___" + Ex.Message + "\n" + Ex.StackTrace + "\n______________________________________\n\n\n";
                                                WriteLog(l_ErrorLog);
                                            }
                                        }

                                        #endregion
                                    }
                                }
                                else
                                {
                                    #region Not Free Operation

                                    // Outside free or expired mode the same loading steps run,
                                    // without the view counter.
                                    if (((StackPanel)l_ItemCurrent.str_Name.Content) != null)
                                    {
                                        try
                                        {
                                            string l_ExtenViewedFile = Path.GetExtension(funToReturnNameFromStackPanel((StackPanel)l_ItemCurrent.str_Name.Content));

                                            if (l_ExtenViewedFile.ToUpper() == ".OXPS")
                                            {
                                                m_ViewedFileOriginal = funToReturnNameFromStackPanel((StackPanel)l_ItemCurrent.str_Name.Content);
                                                m_boolConverted = false;
                                                Thread pThrd = new Thread(new ThreadStart(funToConOXPStoXPS));
                                                pThrd.Start();
                                                m_WaitWindow = new ViewWait();
                                                m_WaitWindow.Owner = this;
                                                m_WaitWindow.ShowDialog();
                                                m_xpdDoc = new XpsDocument(m_ViewedFile, FileAccess.Read);
                                                docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                                            }
                                            else
                                            {
                                                m_ViewedFile = funToReturnNameFromStackPanel((StackPanel)l_ItemCurrent.str_Name.Content);
                                                m_ViewedFileOriginal = m_ViewedFile;
                                                m_xpdDoc = new XpsDocument(m_ViewedFileOriginal, FileAccess.Read);
                                                docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                                            }


                                            lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                            lbl_Previewed_File.Content = m_ViewedFileOriginal;

                                        }
                                        catch (Exception Ex)
                                        {
                                            string l_ErrorLog = DateTime.Now.ToString() + "___" + Ex.Message + "\n" + Ex.StackTrace + "\n______________________________________\n\n\n";
                                            WriteLog(l_ErrorLog);
                                        }
                                    }

                                    #endregion
                                }
                                #endregion
                            }
                            else if (l_ExtensionFile.ToUpper() == ".PDF")
                            {

                                #region PDF

                                try
                                {
                                    // PDF files go to the web view hosted in PDF_Grid, and
                                    // docViewer and its status bar are hidden.
                                    docViewer.Visibility = Visibility.Hidden;
                                    status_bar.Visibility = Visibility.Hidden;
                                    PDF_Grid.Visibility = Visibility.Visible;

                                    // m_ViewedFileOriginal is set before StartWebView, so if the
                                    // web view throws, the path still counts as previewed and
                                    // later adds will not auto-preview.
                                    m_ViewedFileOriginal = l_NameOnlyFile;
                                
                                    StartWebView(m_ViewedFileOriginal);
                                    lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                    lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                }
                                catch (Exception Ex)
                                {
                                    string l_ErrorLog = DateTime.Now.ToString() + "___" + Ex.Message + "\n" + Ex.StackTrace + "\n______________________________________\n\n\n";
                                    WriteLog(l_ErrorLog);
                                } 

                                #endregion

                            }
                            else if (l_ExtensionFile.ToUpper() == ".HTML" || l_ExtensionFile.ToUpper() == ".XHTML")
                            {
                                #region Html

                                // The source path is recorded outside the try, so it stays set
                                // even when loading the HTML fails.
                                m_ViewedFileOriginal = l_NameOnlyFile;

                                try
                                {
                                 
                                    docViewer.Visibility = Visibility.Hidden;
                                    status_bar.Visibility = Visibility.Hidden;
                                    PDF_Grid.Visibility = Visibility.Visible;


                                
                                    StartWebViewHTML(l_NameOnlyFile);
                                    lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                    lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                }
                                catch (Exception Ex)
                                {
                                    string l_ErrorLog = DateTime.Now.ToString() + "___" + Ex.Message + "\n" + Ex.StackTrace + "\n______________________________________\n\n\n";
                                    WriteLog(l_ErrorLog);
                                }

                                #endregion


                            }
                            else
                            {
                                #region Others

                                // Word, presentation and spreadsheet formats are checked for
                                // encryption by the matching Aspose detector. Any other extension,
                                // such as .CSV, is treated as unencrypted. Exceptions from these
                                // detectors are not caught here and reach the outer catch.
                                bool l_bEncrypted = false;
                                if (l_ExtensionFile.ToUpper() == ".DOCX" || l_ExtensionFile.ToUpper() == ".DOC" || l_ExtensionFile.ToUpper() == ".ODT")
                                {
                                    Aspose.Words.FileFormatInfo l_CurrentFileInfo = Aspose.Words.FileFormatUtil.DetectFileFormat(l_NameOnlyFile);
                                    if (l_CurrentFileInfo.IsEncrypted)
                                    {
                                        l_bEncrypted = true;
                                    }
                                }
                                else if (l_ExtensionFile.ToUpper() == ".PPTX" || l_ExtensionFile.ToUpper() == ".PPT")
                                {
                                    Aspose.Slides.IPresentationInfo l_CurrentFileInfo = Aspose.Slides.PresentationFactory.Instance.GetPresentationInfo(l_NameOnlyFile);
                                    if (l_CurrentFileInfo.IsEncrypted)
                                    {
                                        l_bEncrypted = true;
                                    }
                                }
                                else if (l_ExtensionFile.ToUpper() == ".XLSX" || l_ExtensionFile.ToUpper() == ".XLS" || l_ExtensionFile.ToUpper() == ".ODS")
                                {
                                    Aspose.Cells.FileFormatInfo l_CurrentFileInfo = Aspose.Cells.FileFormatUtil.DetectFileFormat(l_NameOnlyFile);
                                    if (l_CurrentFileInfo.IsEncrypted)
                                    {
                                        l_bEncrypted = true;
                                    }
                                }

                                if (l_bEncrypted)
                                {
                                    // No prompt is needed when m_filePassword already holds an
                                    // entry whose first element equals this exact path. In that
                                    // case the password dialog's static m_verified flag is set to
                                    // true directly.
                                    bool l_bAskPassword = true;
                                    if (m_filePassword.Count > 0)
                                    {
                                        foreach (string[] tempPass in m_filePassword)
                                        {
                                            if (tempPass[0] == l_NameOnlyFile)
                                            {
                                                l_bAskPassword = false;

                                                Kernel_Document_Converter.Preview_Password.m_verified = true;
                                                break;
                                            }
                                        }
                                    }

                                    if (l_bAskPassword)
                                    {
                                        // The dialog's static result fields are reset before it
                                        // opens, because they are read back after ShowDialog
                                        // returns. Without the reset, an earlier successful
                                        // verification would let this file through.
                                        Kernel_Document_Converter.Preview_Password.m_verified = false;
                                        Kernel_Document_Converter.Preview_Password.m_Remember = true;
                                        Kernel_Document_Converter.Preview_Password.m_verifiedPassword = "";
                                        Kernel_Document_Converter.Preview_Password l_PreviewPassword = new Kernel_Document_Converter.Preview_Password();
                                        l_PreviewPassword.Owner = this;
                                        l_PreviewPassword.m_strFile = l_NameOnlyFile;
                                        l_PreviewPassword.ShowDialog();

                                        // If the password is not verified, the web view is blanked
                                        // and the handler returns. m_ViewedFileOriginal stays
                                        // unset, so the next add will try to preview again.
                                        if (!Kernel_Document_Converter.Preview_Password.m_verified)
                                        {
                                            StartWebViewBlank();
                                            return;
                                        }
                                    }
                                }

                                // The source path is recorded before conversion.
                                // funToPreviewOthers then runs on a worker thread behind the modal
                                // ViewWait, and the code that follows displays m_ViewedFile rather
                                // than the original path.
                                m_ViewedFileOriginal = l_NameOnlyFile;

                                m_boolConverted = false;
                                Thread pThrd = new Thread(new ThreadStart(funToPreviewOthers));
                                pThrd.Start();
                                m_WaitWindow = new ViewWait();
                                m_WaitWindow.Owner = this;
                                m_WaitWindow.ShowDialog();

                                string extension = System.IO.Path.GetExtension(l_NameOnlyFile).ToUpper();
                                // Spreadsheet types, including .CSV, are displayed through
                                // StartWebViewHTML, and every other converted type through
                                // StartWebView. The label always shows the source path, not the
                                // converted file.
                                if (extension.Equals(".XLSX") || extension.Equals(".XLS") || extension.Equals(".CSV") || extension.Equals(".ODS"))
                                {
                                    try
                                    {
                                        docViewer.Visibility = Visibility.Hidden;
                                        status_bar.Visibility = Visibility.Hidden;
                                        PDF_Grid.Visibility = Visibility.Visible;

                                        StartWebViewHTML(m_ViewedFile);
                                        lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                        lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                    }
                                    catch (Exception Ex)
                                    {
                                        string l_ErrorLog = DateTime.Now.ToString() + "___" + Ex.Message + "\n" + Ex.StackTrace + "\n______________________________________\n\n\n";
                                        WriteLog(l_ErrorLog);
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        docViewer.Visibility = Visibility.Hidden;
                                        status_bar.Visibility = Visibility.Hidden;
                                        PDF_Grid.Visibility = Visibility.Visible;


                                        StartWebView(m_ViewedFile);
                                        lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                        lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                    }
                                    catch (Exception Ex)
                                    {
                                        string l_ErrorLog = DateTime.Now.ToString() + "___" + Ex.Message + "\n" + Ex.StackTrace + "\n______________________________________\n\n\n";
                                        WriteLog(l_ErrorLog);
                                    }
                                }

                                #endregion
                            }
                        }

                    }

                }

            }
            catch (Exception Ex)
            {
                // Uses the Information icon even though this reports an error.
                MessageBox.Show(this, Ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
            }

        }
        #endregion

        #region Remove Selected Sources
        /// <summary>
        /// Removes every checked item after a Yes/No confirmation and clears the preview if the
        /// previewed file is among them. If no item is checked, nothing happens and no prompt is
        /// shown.
        /// </summary>
        private void btn_RemoveSel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool b_Selected = false;

                foreach (Item l_CurrentItem in l_FileList)
                {
                    if (l_CurrentItem.b_Check)
                    {
                        b_Selected = true;
                        break;
                    }
                }

                if (b_Selected)
                {
                    if (MessageBox.Show(this, "Do you want to remove selected Files?", CForLaunchUp.m_AppNameView, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // The list is walked from the end, so removing index i does not shift
                        // entries still to be visited. Example: with 4 items, removing index 2
                        // leaves indices 0 and 1 where they were.
                        for (int i = l_FileList.Count - 1; i >= 0; i--)
                        {

                            Item l_CurrentItem = l_FileList[i];
                            if (l_CurrentItem.b_Check)
                            {
                                // When the removed item is the previewed file, the preview is torn
                                // down before the item goes, so no viewer keeps showing a file
                                // that is no longer listed.
                                if (funToReturnNameFromStackPanel((StackPanel)l_CurrentItem.str_Name.Content) == m_ViewedFileOriginal)
                                {
                                    try
                                    {
                                        string ext = Path.GetExtension(m_ViewedFileOriginal).ToUpper();

                                        if (ext == ".XPS" || ext == ".OXPS")
                                        {
                                            // Closing the XpsDocument and removing its package
                                            // from PackageStore drops the package registered under
                                            // that URI. Clearing docViewer.Document and m_xpdDoc
                                            // then releases the remaining references to the closed
                                            // document.
                                            if (!(m_xpdDoc is null))
                                            {
                                                System.Uri doc_uri = m_xpdDoc.Uri;
                                                m_xpdDoc.Close();

                                                if (PackageStore.GetPackage(doc_uri) != null)
                                                {
                                                    PackageStore.RemovePackage(doc_uri);
                                                }

                                                docViewer.Document = null;
                                                m_xpdDoc = null;
                                            }
                                        }
                                        else
                                        {
                                            // Every non-XPS preview was shown in the web view, so
                                            // blanking it is enough.
                                            StartWebViewBlank();
                                        }

                                        // An empty m_ViewedFileOriginal is what lets the next add
                                        // in btn_Add_Click auto-preview the first list entry
                                        // again.
                                        m_ViewedFileOriginal = "";
                                        m_ViewedFile = "";
                                        lbl_Previewed_File.ToolTip = null;
                                        lbl_Previewed_File.Content = "";

                                        TextPageStatus.Text = "Page 0 of 0";
                                    }
                                    catch (Exception Ex)
                                    {
                                        string l_ErrorLog = DateTime.Now.ToString() + "___" + Ex.Message + "\n" + Ex.StackTrace + "\n______________________________________\n\n\n";
                                        WriteLog(l_ErrorLog);
                                    }
                                }
                                // The item is removed even if the teardown above threw, because
                                // those errors are only logged.
                                l_FileList.Remove(l_CurrentItem);
                            }
                        }
                        // While items remain, the buttons stay enabled and the count is refreshed.
                        // When the list is empty, checkFile is cleared and both remove buttons are
                        // disabled.
                        if (l_FileList.Count > 0)
                        {
                            btn_RemoveAll.IsEnabled = true;
                            btn_RemoveSel.IsEnabled = true;
                            lbl_Added.Content = "Total Files: " + l_FileList.Count.ToString();

                            funToUpdateSelected();
                        }
                        else
                        {
                            checkFile.IsChecked = false;
                            btn_RemoveAll.IsEnabled = false;
                            btn_RemoveSel.IsEnabled = false;
                            lbl_Added.Content = "Total Files: 0";

                            funToUpdateSelected();
                        }
                    }
                }

            }
            catch (Exception Ex)
            {
                // Unlike the add handler, failures here use the Warning icon.
                MessageBox.Show(this, Ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion

        #endregion

        #region Verify Password

        /// <summary>
        /// Returns whether the paths in f_List may go ahead. The result is true when no encrypted
        /// file is missing a stored password, or when the Add_Source_Passwords dialog reports
        /// unlocked or skip. If an exception occurs it is logged and the current value is returned,
        /// which is still true when the failure happens before the dialog stage.
        /// </summary>
        public bool funToVerifyPassword(List<string> f_List)
        {
            bool b_verified = true;
            try
            {
                List<string> l_LockedFiles = new List<string>();
                // Each path is routed by extension to a format detector. Extensions outside these
                // four groups are never counted as locked. Example: for [a.docx encrypted with a
                // stored password, b.pdf encrypted without one, c.txt], the locked list is
                // [b.pdf].
                foreach (string val in f_List)
                {
                    string l_Exten = System.IO.Path.GetExtension(val);

                    if (l_Exten.ToUpper() == ".DOCX" || l_Exten.ToUpper() == ".DOC" || l_Exten.ToUpper() == ".ODT")
                    {
                        Aspose.Words.FileFormatInfo info = Aspose.Words.FileFormatUtil.DetectFileFormat(val);

                        if (info != null && info.IsEncrypted)
                        {
                            // A stored password counts only when the first element of an
                            // m_filePassword entry equals the path exactly, in a case-sensitive
                            // comparison. An empty m_filePassword marks every encrypted file as
                            // locked.
                            if (m_filePassword.Count > 0)
                            {
                                bool notFound_Pass = true;
                                foreach (string[] temp in m_filePassword)
                                {
                                    if (temp[0] == val)
                                    {
                                        notFound_Pass = false;
                                    }
                                }

                                if (notFound_Pass)
                                {
                                    l_LockedFiles.Add(val);
                                }
                            }
                            else
                            {
                                l_LockedFiles.Add(val);
                            }
                        }
                    }
                    else if (l_Exten.ToUpper() == ".PPTX" || l_Exten.ToUpper() == ".PPT")
                    {
                        Aspose.Slides.IPresentationInfo info = Aspose.Slides.PresentationFactory.Instance.GetPresentationInfo(val);
                        if (info != null && info.IsEncrypted)
                        {
                            if (m_filePassword.Count > 0)
                            {

                                bool notFound_Pass = true;
                                foreach (string[] temp in m_filePassword)
                                {
                                    if (temp[0] == val)
                                    {
                                        notFound_Pass = false;
                                    }
                                }

                                if (notFound_Pass)
                                {
                                    l_LockedFiles.Add(val);
                                }
                            }
                            else
                            {
                                l_LockedFiles.Add(val);
                            }
                        }
                    }
                    else if (l_Exten.ToUpper() == ".ODS" || l_Exten.ToUpper() == ".XLSX" || l_Exten.ToUpper() == ".XLS")
                    {
                        Aspose.Cells.FileFormatInfo info = Aspose.Cells.FileFormatUtil.DetectFileFormat(val);
                        if (info != null && info.IsEncrypted)
                        {
                            if (m_filePassword.Count > 0)
                            {
                                bool notFound_Pass = true;
                                foreach (string[] temp in m_filePassword)
                                {
                                    if (temp[0] == val)
                                    {
                                        notFound_Pass = false;
                                    }
                                }

                                if (notFound_Pass)
                                {
                                    l_LockedFiles.Add(val);
                                }
                            }
                            else
                            {
                                l_LockedFiles.Add(val);
                            }
                        }
                    }
                    else if (l_Exten.ToUpper() == ".PDF")
                    {
                        using PdfFileInfo info = new PdfFileInfo(val);
                        // The PdfFileInfo from the using declaration is disposed at the end of
                        // this PDF branch.
                        if (info != null && info.IsEncrypted)
                        {
                            if (m_filePassword.Count > 0)
                            {
                                bool notFound_Pass = true;
                                foreach (string[] temp in m_filePassword)
                                {
                                    if (temp[0] == val)
                                    {
                                        notFound_Pass = false;
                                    }
                                }

                                if (notFound_Pass)
                                {
                                    l_LockedFiles.Add(val);
                                }
                            }
                            else
                            {
                                l_LockedFiles.Add(val);
                            }
                        }
                    }
                }

                // The dialog's static result flags are reset before it opens, because they are
                // read back after ShowDialog returns. It receives only the files still missing a
                // password, through m_LockedFiles.
                if (l_LockedFiles.Count > 0)
                {
                    Add_Source_Passwords.m_boolUnlocked = false;
                    Add_Source_Passwords.m_boolSkip_Locked = false;
                    b_verified = false;
                    Add_Source_Passwords l_AddSourcePasswords = new Add_Source_Passwords();
                    l_AddSourcePasswords.Owner = this;
                    l_AddSourcePasswords.m_LockedFiles = l_LockedFiles;
                    l_AddSourcePasswords.ShowDialog();
                    // Either unlocking or choosing to skip the locked files lets the caller
                    // continue. Closing the dialog any other way returns false.
                    if (Add_Source_Passwords.m_boolUnlocked || Add_Source_Passwords.m_boolSkip_Locked)
                    {
                        b_verified = true;
                    }
                    else
                    {
                        b_verified = false;
                    }
                }


            }
            catch (Exception Ex)
            {
                string l_ErrorLog = DateTime.Now.ToString() + "___" + Ex.Message + "\n" + Ex.StackTrace + "\n______________________________________\n\n\n";
                WriteLog(l_ErrorLog);
            }

            // True is also returned when f_List is empty or contains no encrypted files.
            return b_verified;
        }

        #endregion
    }
}
