/*
 * Previews the file behind a clicked list row. XPS and OXPS files go to the fixed-document viewer.
 * PDF and HTML files go straight to the embedded WebView2 control. Every other format is converted
 * on a worker thread while a modal wait window blocks the click handler, and the result is then
 * shown in the web view. The worker and the handler share the m_ViewedFile field for the converted
 * output, while m_ViewedFileOriginal keeps the path the user picked. Free or expired copies count
 * XPS/OXPS views in the registry and refuse further views at a limit. Helpers add extended-length
 * path prefixes, toggle a toolbar row, open the product page and set row icons by theme, and
 * errors are logged through WriteLog rather than raised.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace JalnoRa {
    
    
    /// <summary>
    /// MainHomePage
    /// </summary>
    public partial class MainHomePage : System.Windows.Window {
        
        /// <summary>
        /// Row-button click handler that drives every preview. The file's extension, compared
        /// upper-cased so that .xps and .XPS match, picks one of four routes: XPS/OXPS into
        /// docViewer, PDF and HTML/XHTML straight into the web view, and everything else through
        /// background conversion. Any exception that escapes an inner try lands in the outer catch
        /// and is only logged.
        /// </summary>
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e) {
            try
            {
                // Cleared on each click, so an empty value after a background conversion means no
                // output was produced. The conversion routes below test for exactly that.
                this.m_ViewedFile = "";

                if (sender is System.Windows.Controls.Button button)
                {
                    // Selecting the row that owns the clicked button keeps the list selection in
                    // step with the preview, even when the click lands on the button rather than
                    // the row.
                    this.ListData.SelectedItem = button.DataContext;

                    if (button.DataContext is Item item)
                    {
                        // The path is read from the StackPanel in the row's name cell. The cast
                        // throws if that content is anything else, and the outer catch logs it. A
                        // null result previews nothing.
                        string file = funToReturnNameFromStackPanel((StackPanel)item.str_Name.Content);
                        if(file != null)
                        {
                            string fileExtension = Path.GetExtension(file);
                            if(fileExtension.ToUpper() == ".OXPS" || fileExtension.ToUpper() == ".XPS")
                            {
                                try
                                {
                                    // The document viewer and its status bar replace the web view
                                    // grid before the limit check. They therefore stay visible
                                    // even when the view is refused below.
                                    docViewer.Visibility = Visibility.Visible;
                                    status_bar.Visibility = Visibility.Visible;
                                    PDF_Grid.Visibility = Visibility.Hidden;


                                    // Free and expired copies pass through the view limit and
                                    // counter. A licensed copy takes the else branch, which runs
                                    // the same display steps without counting.
                                    if (Kernel_Document_Converter.CForLaunchUp.m_bFreeVersion || Kernel_Document_Converter.CForLaunchUp.m_bExpiredVersion)
                                    {
                                        // At 100 or more counted views no document is opened; the
                                        // user is only offered a purchase. Example: a count of 99
                                        // passes, the else branch raises it to 100, and the next
                                        // click is refused here.
                                        if (Kernel_Document_Converter.CForLaunchUp.m_ViewCount_Int >= 100)
                                        {
                                            if (System.Windows.MessageBox.Show(this, "Please buy product license to view more XPS/OXPS files.\nDo you want to buy?", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                                            {
                                                try
                                                {
                                                    // Shell execution hands the link to the default
                                                    // browser. A launch failure is logged and nothing
                                                    // else happens.
                                                    System.Diagnostics.ProcessStartInfo ps = new System.Diagnostics.ProcessStartInfo("https://free.docconverter.example/document-converter/#Upgrade");
                                                    ps.UseShellExecute = true;
                                                    System.Diagnostics.Process.Start(ps);
                                                }
                                                catch (Exception ex)
                                                {
                                                    string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                                                    WriteLog(strLog);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            //Add || Update registry    
                                            Microsoft.Win32.RegistryKey regkey;
                                            try
                                            {
                                                // The counter key is looked up under the native path
                                                // first, then under WOW6432Node. It is created under
                                                // the native path only when neither exists. Keys are
                                                // opened writable because the new count is written
                                                // back in place.
                                                regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                                                if (regkey == null)
                                                {
                                                    regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                                                    if(regkey == null)
                                                    {
                                                        regkey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon");
                                                        // A newly created key starts the count at 1, both as
                                                        // the stored string and as the in-memory integer.
                                                        regkey.SetValue("ViewCount", "1");
                                                        Kernel_Document_Converter.CForLaunchUp.m_ViewCount = "1";
                                                        Kernel_Document_Converter.CForLaunchUp.m_ViewCount_Int = 1;
                                                    }
                                                    else
                                                    {
                                                        // The new count is the in-memory string m_ViewCount
                                                        // plus one, stored back as both integer and string.
                                                        // A non-numeric m_ViewCount makes int.Parse throw;
                                                        // the catch below logs it and the preview still goes
                                                        // on.
                                                        Kernel_Document_Converter.CForLaunchUp.m_ViewCount_Int = int.Parse(Kernel_Document_Converter.CForLaunchUp.m_ViewCount) + 1;
                                                        Kernel_Document_Converter.CForLaunchUp.m_ViewCount = Kernel_Document_Converter.CForLaunchUp.m_ViewCount_Int.ToString();
                                                        regkey.SetValue("ViewCount", Kernel_Document_Converter.CForLaunchUp.m_ViewCount);
                                                    }
                                                    

                                                }
                                                else
                                                {
                                                    // Same increment for a key found under the native
                                                    // path. Example: m_ViewCount "41" becomes 42 in
                                                    // m_ViewCount_Int, and "42" in m_ViewCount and in
                                                    // the key.
                                                    Kernel_Document_Converter.CForLaunchUp.m_ViewCount_Int = int.Parse(Kernel_Document_Converter.CForLaunchUp.m_ViewCount) + 1;
                                                    Kernel_Document_Converter.CForLaunchUp.m_ViewCount = Kernel_Document_Converter.CForLaunchUp.m_ViewCount_Int.ToString();
                                                    regkey.SetValue("ViewCount", Kernel_Document_Converter.CForLaunchUp.m_ViewCount);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Registry errors are only logged; the preview below
                                                // still runs for this click.
                                                string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                                                WriteLog(strLog);
                                            }



                                            // The previous button loses focusability, its focus
                                            // visual and its background. The current button is
                                            // also made transparent and becomes m_ViewedButton, so
                                            // the next click can reset it the same way.
                                            if (m_ViewedButton != null)
                                            {
                                                m_ViewedButton.Focusable = false;
                                                m_ViewedButton.FocusVisualStyle = null;
                                                m_ViewedButton.Background = System.Windows.Media.Brushes.Transparent;
                                            }
                                            button.Background = System.Windows.Media.Brushes.Transparent;
                                            m_ViewedButton = button;

                                            // Clicking the file already shown opens nothing new.
                                            // The comparison is against the picked path, not the
                                            // converted copy.
                                            if (m_ViewedFileOriginal != file)
                                            {
                                                // The open document is closed before m_xpdDoc and
                                                // docViewer are given the next one.
                                                FunToCloseDoc();

                                                if (Path.GetExtension(file).ToUpper() == ".OXPS")
                                                {
                                                    try
                                                    {
                                                        // The picked path is recorded before conversion.
                                                        // From here m_ViewedFileOriginal names the OXPS
                                                        // file, while m_ViewedFile is expected to name the
                                                        // XPS copy read below.
                                                        m_ViewedFileOriginal = file;

                                                        // m_boolConverted is cleared before
                                                        // funToConOXPStoXPS starts on its own thread.
                                                        // ShowDialog then blocks this handler on a ViewWait
                                                        // window owned by this window, so the following
                                                        // lines run only after that window closes.
                                                        m_boolConverted = false;
                                                        System.Threading.ThreadStart threadStart2 = new System.Threading.ThreadStart(funToConOXPStoXPS);
                                                        System.Threading.Thread thread2 = new System.Threading.Thread(threadStart2);
                                                        thread2.Start();
                                                        m_WaitWindow = new ViewWait();
                                                        m_WaitWindow.Owner = this;
                                                        m_WaitWindow.ShowDialog();
                                                        // m_ViewedFile was emptied at the top of the
                                                        // handler, so it must hold the converted XPS path by
                                                        // the time the wait window closes. The package is
                                                        // opened read-only and its fixed document sequence
                                                        // is handed to docViewer.
                                                        m_xpdDoc = new System.Windows.Xps.Packaging.XpsDocument(m_ViewedFile, FileAccess.Read);
                                                        docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                                                        WriteLog(strLog);
                                                        // Both messages are matched as text. The web view is
                                                        // blanked and the long-path warning shown only when
                                                        // the converted path is longer than 260 characters;
                                                        // every other failure is just logged.
                                                        if (ex.Message.Contains("Invalid URI: The hostname could not be parsed.") || ex.Message.Contains("Central Directory corrupt."))
                                                        {
                                                            if (m_ViewedFile.Length > 260)
                                                            {
                                                                System.Uri uri = new System.Uri("about:blank");
                                                                PDFViewer.CoreWebView2.Navigate(uri.ToString());
                                                                System.Windows.MessageBox.Show(this, "Preview is not available for XPS, OXPS, PDF, XHTML and HTML files with paths exceeding the Windows supported length. These files can be converted directly.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        // A plain XPS file is opened directly, so the shown
                                                        // path and the picked path are the same string.
                                                        m_ViewedFile = file;
                                                        m_ViewedFileOriginal = m_ViewedFile;

                                                        m_xpdDoc = new System.Windows.Xps.Packaging.XpsDocument(m_ViewedFileOriginal, System.IO.FileAccess.Read);
                                                        docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                                                        WriteLog(strLog);
                                                        // Same long-path handling as the OXPS route, but
                                                        // measured on the picked path, since no converted
                                                        // copy exists here.
                                                        if (ex.Message.Contains("Invalid URI: The hostname could not be parsed.") || ex.Message.Contains("Central Directory corrupt."))
                                                        {
                                                            if (m_ViewedFileOriginal.Length > 260)
                                                            {
                                                                System.Uri uri = new System.Uri("about:blank");
                                                                PDFViewer.CoreWebView2.Navigate(uri.ToString());
                                                                System.Windows.MessageBox.Show(this, "Preview is not available for XPS, OXPS, PDF, XHTML and HTML files with paths exceeding the Windows supported length. These files can be converted directly.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
                                                            }
                                                        }
                                                    }
                                                }

                                                // The label and its tooltip show the picked path,
                                                // not any converted copy.
                                                lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                                lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                            }

                                        }


                                    }
                                    else
                                    {
                                        // Licensed route: the same button and document steps as
                                        // the counted route, but without inner try blocks.
                                        // Failures therefore fall to the catch after this branch.
                                        if (m_ViewedButton != null)
                                        {
                                            m_ViewedButton.Focusable = false;
                                            m_ViewedButton.FocusVisualStyle = null;
                                            m_ViewedButton.Background = System.Windows.Media.Brushes.Transparent;
                                        }
                                        button.Background = System.Windows.Media.Brushes.Transparent;
                                        m_ViewedButton = button;

                                        if (m_ViewedFileOriginal != file)
                                        {
                                            FunToCloseDoc();

                                            if (Path.GetExtension(file).ToUpper() == ".OXPS")
                                            {
                                                m_ViewedFileOriginal = file;

                                                m_boolConverted = false;
                                                System.Threading.ThreadStart threadStart1 = new System.Threading.ThreadStart(funToConOXPStoXPS);
                                                System.Threading.Thread thread1 = new System.Threading.Thread(threadStart1);
                                                thread1.Start();
                                                m_WaitWindow = new ViewWait();
                                                m_WaitWindow.Owner = this;
                                                m_WaitWindow.ShowDialog();
                                                m_xpdDoc = new System.Windows.Xps.Packaging.XpsDocument(m_ViewedFile, FileAccess.Read);
                                                docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                                            }
                                            else
                                            {
                                                m_ViewedFile = file;
                                                m_ViewedFileOriginal = m_ViewedFile;
                                                m_xpdDoc = new System.Windows.Xps.Packaging.XpsDocument(m_ViewedFileOriginal, System.IO.FileAccess.Read);
                                                docViewer.Document = m_xpdDoc.GetFixedDocumentSequence();
                                            }

                                            lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                            lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    // Errors from the XPS/OXPS route end here. The long-path
                                    // warning needs both the URI message and a picked path over
                                    // 260 characters; the corrupt-archive message is not matched
                                    // at this level.
                                    string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                                    WriteLog(strLog);
                                    if (ex.Message.Contains("Invalid URI: The hostname could not be parsed.") && file.Length > 260)
                                    {
                                        System.Uri uri = new System.Uri("about:blank");
                                        PDFViewer.CoreWebView2.Navigate(uri.ToString());
                                        System.Windows.MessageBox.Show(this, "Preview is not available for XPS, OXPS, PDF, XHTML and HTML files with paths exceeding the Windows supported length. These files can be converted directly.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
                                    }
                                }
                            }
                            else if (fileExtension.ToUpper() == ".PDF")
                            {
                                try
                                {
                                    // PDFs bypass the document viewer. The web view grid is shown
                                    // and StartWebView is given the picked path.
                                    docViewer.Visibility = Visibility.Hidden;
                                    status_bar.Visibility = Visibility.Hidden;
                                    PDF_Grid.Visibility = Visibility.Visible;

                                    m_ViewedFileOriginal = file;
                                    StartWebView(m_ViewedFileOriginal);

                                    lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                    lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                }
                                catch (Exception ex)
                                {
                                    string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                                    WriteLog(strLog);
                                }
                            }
                            else if (fileExtension.ToUpper() == ".HTML" || fileExtension.ToUpper() == ".XHTML")
                            {
                                // HTML and XHTML go through StartWebViewHTML, which adds an
                                // extended-length prefix to long paths before navigating.
                                m_ViewedFileOriginal = file;
                                try
                                {
                                    docViewer.Visibility = Visibility.Hidden;
                                    status_bar.Visibility = Visibility.Hidden;
                                    PDF_Grid.Visibility = Visibility.Visible;

                                    StartWebViewHTML(file);

                                    lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                    lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                }
                                catch (Exception ex)
                                {
                                    string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                                    WriteLog(strLog);
                                }
                            }
                            else
                            {
                                // Every remaining extension goes through conversion. For Word,
                                // presentation and spreadsheet extensions, the matching Aspose
                                // library first reports whether the file is encrypted. CSV and any
                                // other extension skip this check. A detection error falls to the
                                // outer catch, and no preview is made.
                                bool boolAskPass = false;
                                if (fileExtension.ToUpper() == ".DOCX" || fileExtension.ToUpper() == ".DOC" || fileExtension.ToUpper() == ".ODT")
                                {
                                    Aspose.Words.FileFormatInfo info = Aspose.Words.FileFormatUtil.DetectFileFormat(file);
                                    if (info.IsEncrypted) { boolAskPass = true; }
                                }
                                else if (fileExtension.ToUpper() == ".PPTX" || fileExtension.ToUpper() == ".PPT")
                                {
                                    if (Aspose.Slides.PresentationFactory.Instance.GetPresentationInfo(file).IsEncrypted) { boolAskPass = true; }
                                }
                                else if (fileExtension.ToUpper() == ".XLSX" || fileExtension.ToUpper() == ".XLS" || fileExtension.ToUpper() == ".ODS")
                                {
                                    if (Aspose.Cells.FileFormatUtil.DetectFileFormat(file).IsEncrypted) { boolAskPass = true; }
                                }


                                if (boolAskPass)
                                {
                                    bool boolPassOpen = true;

                                    // Each m_filePassword entry is a string array whose first
                                    // element is a file path. A match means a password for this
                                    // file is already on record, so the prompt is skipped and the
                                    // verified flag is set.
                                    if (m_filePassword.Count > 0)
                                    {
                                        foreach (string[] arr in m_filePassword)
                                        {
                                            if (arr[0] == file)
                                            {
                                                boolPassOpen = false;

                                                Kernel_Document_Converter.Preview_Password.m_verified = true;
                                            }
                                        }
                                    }
                                    if (boolPassOpen)
                                    {
                                        // The dialog's static state is reset before it opens: not
                                        // verified, remember on, no password. If the dialog leaves
                                        // m_verified false, the web view is blanked and the
                                        // handler returns without converting.
                                        Kernel_Document_Converter.Preview_Password.m_verified = false;
                                        Kernel_Document_Converter.Preview_Password.m_Remember = true;
                                        Kernel_Document_Converter.Preview_Password.m_verifiedPassword = "";

                                        Kernel_Document_Converter.Preview_Password l_PreviewPassword = new Kernel_Document_Converter.Preview_Password();
                                        l_PreviewPassword.m_strFile = file;
                                        l_PreviewPassword.Owner = this;
                                        l_PreviewPassword.ShowDialog();
                                        if (Kernel_Document_Converter.Preview_Password.m_verified == false)
                                        {
                                            StartWebViewBlank();
                                            return;
                                        }
                                    }
                                }
                                // Past the password step, the picked path is recorded.
                                // funToPreviewOthers then runs on a worker thread while the modal
                                // ViewWait window blocks this handler, as in the OXPS route.
                                m_ViewedFileOriginal = file;

                                m_boolConverted = false;
                                System.Threading.ThreadStart threadStart = new System.Threading.ThreadStart(funToPreviewOthers);
                                System.Threading.Thread thread = new System.Threading.Thread(threadStart);
                                thread.Start();
                                m_WaitWindow = new ViewWait();
                                m_WaitWindow.Owner = this;
                                m_WaitWindow.ShowDialog();


                                // After the wait, m_ViewedFile holds the converted output.
                                // Spreadsheet and CSV output loads through StartWebViewHTML and
                                // everything else through StartWebView. An empty m_ViewedFile
                                // shows a blank page instead.
                                string extension = System.IO.Path.GetExtension(file).ToUpper();

                                if(extension.Equals(".XLSX") || extension.Equals(".XLS") || extension.Equals(".CSV") || extension.Equals(".ODS"))
                                {
                                    try
                                    {
                                        docViewer.Visibility = Visibility.Hidden;
                                        status_bar.Visibility = Visibility.Hidden;
                                        PDF_Grid.Visibility = Visibility.Visible;


                                        if (m_ViewedFile.Equals(""))
                                        {
                                            StartWebViewBlank();
                                        }
                                        else
                                        {
                                            StartWebViewHTML(m_ViewedFile);
                                        }
                                        

                                        lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                        lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                    }
                                    catch (Exception ex)
                                    {
                                        string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                                        WriteLog(strLog);
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        docViewer.Visibility = Visibility.Hidden;
                                        status_bar.Visibility = Visibility.Hidden;
                                        PDF_Grid.Visibility = Visibility.Visible;


                                        if (m_ViewedFile.Equals(""))
                                        {
                                            StartWebViewBlank();
                                        }
                                        else
                                        {
                                            StartWebView(m_ViewedFile);
                                        }
                                        

                                        lbl_Previewed_File.Content = m_ViewedFileOriginal;
                                        lbl_Previewed_File.ToolTip = m_ViewedFileOriginal;
                                    }
                                    catch (Exception ex)
                                    {
                                        string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                                        WriteLog(strLog);
                                    }
                                }
                                

                            }

                        }
                            
                    }
                }
            }
            catch(Exception ex)
            {
                string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                WriteLog(strLog);
            }
        }



        /// <summary>
        /// Adds the Windows extended-length prefix to paths of 260 characters or more. Shorter
        /// paths, and paths already starting with \\?\, come back unchanged. Example: a
        /// 300-character \\server\share\x path loses all its leading backslashes and becomes
        /// \\?\UNC\server\share\x.
        /// </summary>
        public string funToVerifyLongPath(string strPath)
        {
            if (strPath.Length > 259)
            {
                if (strPath.StartsWith(@"\\") && !strPath.StartsWith(@"\\?\"))
                {
                    strPath = strPath.TrimStart('\\');
                    strPath = @"\\?\UNC\" + strPath;
                }
                // Runs after the UNC rewrite. A rewritten path already starts with \\?\, so it is
                // not prefixed twice. Example: a 300-character C:\a\... path becomes \\?\C:\a\....
                // A long path with neither a leading \\ nor a colon, such as a relative one, stays
                // as it is.
                if (strPath.Contains(":") && !strPath.StartsWith(@"\\?\"))
                {
                    strPath = @"\\?\" + strPath;
                }
            }
            return strPath;
        }


        /// <summary>
        /// Loads a local HTML, XHTML or converted spreadsheet file into the web view. The method is
        /// async void, so an exception escaping it would not reach the caller's catch; everything
        /// is caught here instead.
        /// </summary>
        private async void StartWebViewHTML(string str)
        {
            try
            {
                str = funToVerifyLongPath(str);
                // FileInfo resolves the full path, and new Uri turns it into a file URI for
                // Navigate. EnsureCoreWebView2Async has to complete first, because CoreWebView2 is
                // usable only after the control is initialized.
                FileInfo f_Info = new FileInfo(str);
               await PDFViewer.EnsureCoreWebView2Async();
                PDFViewer.CoreWebView2.Navigate(new Uri(f_Info.FullName).ToString());
              
            }
            catch(Exception ex)
            {
                // str is the path after prefixing here. Its length therefore includes the added
                // \\?\ or \\?\UNC\ characters when compared with 260.
                if(ex.Message.Equals("Invalid URI: The hostname could not be parsed.") && str.Length > 260)
                {
                    System.Uri uri = new System.Uri("about:blank");
                    PDFViewer.CoreWebView2.Navigate(uri.ToString());
                    System.Windows.MessageBox.Show(this, "Preview is not available for XPS, OXPS, PDF, XHTML and HTML files with paths exceeding the Windows supported length. These files can be converted directly.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    // Null-reference and missing-runtime messages get a general "preview
                    // unavailable" notice instead of the long-path one. Both cases are logged
                    // before returning.
                    if(ex.Message.Contains("Object reference not set to an instance of an object") ||
                        ex.Message.Contains("compatible Webview2 Runtime"))
                    {
                        System.Windows.MessageBox.Show(this, "Preview unavailable. You can still convert the data directly.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
                        string strLogRuntime = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                        WriteLog(strLogRuntime);
                        return;
                    }
                    string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                    WriteLog(strLog);
                }
            }
        }


        /// <summary>
        /// Gives the bottom toolbar row 30 units and subtracts the same 30 from the main row's
        /// current value. The null check covers the event firing before the named rows are
        /// assigned. Any error is ignored.
        /// </summary>
        private void ch_ToolBar_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (MainGridRow != null)
                {
                    double mainHeight = MainGridRow.Height.Value - 30;
                    bottomGridRow.Height = new GridLength(30);
                    MainGridRow.Height = new GridLength(mainHeight);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Collapses the bottom toolbar row to zero height; the main row's height is left
        /// unchanged.
        /// </summary>
        private void ch_ToolBar_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (bottomGridRow != null)
                {
                    bottomGridRow.Height = new GridLength(0);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens the product page in the default browser through shell execution, rather than
        /// following the hyperlink's own URI. The event is marked handled only when the launch
        /// succeeds.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                ProcessStartInfo ps = new ProcessStartInfo("https://free.docconverter.example/document-converter/");
                ps.UseShellExecute = true;
                System.Diagnostics.Process.Start(ps);
                e.Handled = true;
            }
            catch (Exception ex)
            {
                string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                WriteLog(strLog);
            }
        }

        /// <summary>
        /// Sets the row icon from the current theme on the first child of the item's name
        /// StackPanel, which is cast to Image. Default, Green, Orange and Dark each have their own
        /// image, and any other theme value uses the fuchsia one. The same item is returned even
        /// when a cast or image load fails, because errors are swallowed.
        /// </summary>
        public Item funToChangeIcon(Item item)
        {
            try
            {
                

                Image img = (Image)((StackPanel)item.str_Name.Content).Children[0];

                if(Kernel_Document_Converter.CForLaunchUp.m_Theme == "Default")
                {
                    img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/blue.png", UriKind.Relative));
                }
                else if(Kernel_Document_Converter.CForLaunchUp.m_Theme == "Green")
                {
                    img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Green.png", UriKind.Relative));
                }
                else if(Kernel_Document_Converter.CForLaunchUp.m_Theme == "Orange")
                {
                    img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/orange.png", UriKind.Relative));
                }
                else if(Kernel_Document_Converter.CForLaunchUp.m_Theme == "Dark")
                {
                    img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/dark.png", UriKind.Relative));
                }
                else
                {
                    img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Fuchsia.png", UriKind.Relative));
                }
                        
            }
            catch (Exception)
            {

            }
            return item;
        }
    }
}
