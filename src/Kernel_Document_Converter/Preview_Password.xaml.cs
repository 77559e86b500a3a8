/*
 * Checks a password for an encrypted document by opening the file with it, and passes the result
 * back through static fields that outlive the window. The caller sets m_strFile before the window
 * loads, since Window_Loaded copies it to the form and its extension picks which library does the
 * check. A failed check shows a message and leaves the window open for another try.
 */
using JalnoRa;
using System;
using System.IO;
using System.Windows;

namespace Kernel_Document_Converter
{
    /// <summary>
    /// Asks the password of an encrypted document before its preview.
    /// </summary>
    public partial class Preview_Password : Window
    {
        /// <summary>
        /// Set to true only after the file opens with the typed password; the caller reads these
        /// after the dialog closes.
        /// </summary>
        public static bool m_verified = false;
        /// <summary>
        /// Being static, the last choice of the checkbox becomes its starting state the next time
        /// the dialog opens.
        /// </summary>
        public static bool m_Remember = true;
        public static string m_verifiedPassword = "";
        public string m_strFile = "";

        public Preview_Password()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Title = CForLaunchUp.m_AppNameView;
            tb_File.Text = m_strFile;
            chk_Remember.IsChecked = m_Remember;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            string strPassword = pswd_File.Password;
            // An empty password is refused before the file is touched.
            if (strPassword == "")
            {
                MessageBox.Show(this, "Please enter the password.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            try
            {
                // Upper-casing makes ".docx" and ".DOCX" match; an extension outside the three
                // groups loads nothing, so any non-empty password is accepted.
                string strFileType = Path.GetExtension(m_strFile).ToUpper();
                if (strFileType == ".DOCX" || strFileType == ".DOC" || strFileType == ".ODT")
                {
                    Aspose.Words.Loading.LoadOptions loadOption = new Aspose.Words.Loading.LoadOptions();
                    if (strFileType == ".DOCX")
                    {
                        loadOption.LoadFormat = Aspose.Words.LoadFormat.Docx;
                    }
                    else if (strFileType == ".DOC")
                    {
                        loadOption.LoadFormat = Aspose.Words.LoadFormat.Doc;
                    }
                    else
                    {
                        loadOption.LoadFormat = Aspose.Words.LoadFormat.Odt;
                    }
                    loadOption.Password = strPassword;
                    // The document is built only to test the password and then discarded; a wrong
                    // password surfaces as an exception caught below.
                    new Aspose.Words.Document(m_strFile, loadOption);
                }
                else if (strFileType == ".PPTX" || strFileType == ".PPT")
                {
                    // A false result is turned into the same "Invalid password." exception, so the
                    // catch handles every library alike.
                    if (!Aspose.Slides.PresentationFactory.Instance.GetPresentationInfo(m_strFile).CheckPassword(strPassword))
                    {
                        throw new UnauthorizedAccessException("Invalid password.");
                    }
                }
                else if (strFileType == ".XLSX" || strFileType == ".XLS" || strFileType == ".ODS")
                {
                    Aspose.Cells.LoadOptions loadOption;
                    if (strFileType == ".XLSX")
                    {
                        loadOption = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Xlsx);
                    }
                    else if (strFileType == ".ODS")
                    {
                        loadOption = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Ods);
                    }
                    else
                    {
                        // For .XLS no format is set, so the library's default load format applies.
                        loadOption = new Aspose.Cells.LoadOptions();
                    }
                    loadOption.Password = strPassword;
                    new Aspose.Cells.Workbook(m_strFile, loadOption);
                }

                m_verified = true;
                m_verifiedPassword = strPassword;
                // IsChecked is a nullable bool; comparing with true treats an indeterminate state
                // as false.
                m_Remember = chk_Remember.IsChecked == true;
                if (m_Remember)
                {
                    // Each pair is [file, password]; verifying the same file again appends another
                    // pair.
                    MainHomePage.m_filePassword.Add(new string[] { m_strFile, strPassword });
                }
                this.Close();
            }
            catch (Exception ex)
            {
                // The message is compared in lower case so "Invalid password." maps to a friendly
                // prompt; any other error is shown as is.
                MessageBox.Show(this, ex.Message.ToLower() == "invalid password." ? "Please enter a valid password." : ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
