/*
 * Collects passwords for the password-protected files listed in m_LockedFiles, either typed one
 * file at a time or read in bulk from a CSV file. Each password is checked against the file itself
 * using Aspose Words, Slides, Cells or Pdf, chosen by the file extension. When a password opens a
 * file, the path and password are recorded in MainHomePage.m_filePassword and the path is removed
 * from m_LockedFiles. iPreviewed points at the file shown in the info panel: Prev and Next move
 * it, and every removal adjusts it and the button states. m_LockedFiles must be filled before the
 * window loads. When the list becomes empty, m_boolUnlocked is set and the window closes; Skip
 * sets m_boolSkip_Locked and closes the window while files are still locked.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using CsvHelper;
using System.Globalization;
using System.Collections.ObjectModel;
using System.Windows.Documents;
using System.Windows.Media;
namespace JalnoRa
{
    /// <summary>
    /// Interaction logic for Add_Source_Passwords.xaml
    /// </summary>
    public partial class Add_Source_Passwords : Window
    {
        /// <summary>
        /// Pairs a file name with a password; the constructor creates an empty ObservableCollection
        /// of these in l_File_Password.
        /// </summary>
        public class file_Password
        {

            public string str_Name { get; set; }
            public string str_Password { get; set; }


        }
        /// <summary>
        /// Shape of one CSV row as read by CsvHelper. Its default mapping matches the headers
        /// FileName and Password to these properties. FileName is compared with each entry of
        /// m_LockedFiles using exact, case-sensitive string equality, so it must hold the same full
        /// path text.
        /// </summary>
        public class filePassword
        {
            public string FileName { get; set; }
            public string Password { get; set; }
        }
        public ObservableCollection<file_Password> l_File_Password { get; set; }
        /// <summary>
        /// Set true once every file in m_LockedFiles has been verified, through either the Unlock
        /// button or the CSV import. Because it is static, every instance of this window shares it,
        /// and nothing in this class sets it back to false.
        /// </summary>
        public static bool m_boolUnlocked;
        /// <summary>
        /// Set true only when the user confirms Skip. Like m_boolUnlocked it is static, so it keeps
        /// its value after the window closes and is never cleared here.
        /// </summary>
        public static bool m_boolSkip_Locked;
        /// <summary>
        /// Zero-based index into m_LockedFiles of the file shown in tb_Info and counted in
        /// lblInfoFile. It starts at 0, Prev and Next step it by one, and each removal pulls it
        /// back when it would fall past the end.
        /// </summary>
        int iPreviewed;
        /// <summary>
        /// Full paths of the files that still need a password. Verified entries are removed, and
        /// the remaining count drives the Locked label, the "File x of y" label and whether Prev
        /// and Next are enabled.
        /// </summary>
        public List<string> m_LockedFiles = new List<string>();
        public Add_Source_Passwords()
        {
            InitializeComponent();
            l_File_Password = new ObservableCollection<file_Password>();
            // Chooses brushes for the same seven controls in every branch, based on the theme
            // name. Any other name, including null, falls through to the final else branch.
            if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Orange")
            {
                this.label_Change.Background = new SolidColorBrush(Color.FromRgb(249, 182, 131));

                this.btn_Unlock.Background = new SolidColorBrush(Color.FromRgb(255, 244, 237));
                this.btn_Unlock.Foreground = new SolidColorBrush(Color.FromRgb(137, 77, 21));
                this.btn_Unlock.BorderBrush = new SolidColorBrush(Color.FromRgb(249, 182, 131));

                this.btn_Next.Background = new SolidColorBrush(Color.FromRgb(255, 244, 237));
                this.btn_Next.Foreground = new SolidColorBrush(Color.FromRgb(137, 77, 21));
                this.btn_Next.BorderBrush = new SolidColorBrush(Color.FromRgb(249, 182, 131));

                this.btn_Prev.Background = new SolidColorBrush(Color.FromRgb(255, 244, 237));
                this.btn_Prev.Foreground = new SolidColorBrush(Color.FromRgb(137, 77, 21));
                this.btn_Prev.BorderBrush = new SolidColorBrush(Color.FromRgb(249, 182, 131));

                this.btn_Skip.Background = new SolidColorBrush(Color.FromRgb(255, 244, 237));
                this.btn_Skip.Foreground = new SolidColorBrush(Color.FromRgb(137, 77, 21));
                this.btn_Skip.BorderBrush = new SolidColorBrush(Color.FromRgb(249, 182, 131));

                this.btn_UnlockCSV.Background = new SolidColorBrush(Color.FromRgb(255, 244, 237));
                this.btn_UnlockCSV.Foreground = new SolidColorBrush(Color.FromRgb(137, 77, 21));
                this.btn_UnlockCSV.BorderBrush = new SolidColorBrush(Color.FromRgb(249, 182, 131));

                this.lblInfoFile.Background = new SolidColorBrush(Color.FromRgb(255, 244, 237));
                this.lblInfoFile.Foreground = new SolidColorBrush(Color.FromRgb(137, 77, 21));
                this.lblInfoFile.BorderBrush = new SolidColorBrush(Color.FromRgb(249, 182, 131));
            }
            else if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Dark")
            {
                this.label_Change.Background = new SolidColorBrush(Color.FromRgb(66, 66, 66));

                this.btn_Unlock.Background = new SolidColorBrush(Color.FromRgb(240, 240, 240));
                this.btn_Unlock.Foreground = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                this.btn_Unlock.BorderBrush = new SolidColorBrush(Color.FromRgb(66, 66, 66));

                this.btn_Next.Background = new SolidColorBrush(Color.FromRgb(240, 240, 240));
                this.btn_Next.Foreground = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                this.btn_Next.BorderBrush = new SolidColorBrush(Color.FromRgb(66, 66, 66));

                this.btn_Prev.Background = new SolidColorBrush(Color.FromRgb(240, 240, 240));
                this.btn_Prev.Foreground = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                this.btn_Prev.BorderBrush = new SolidColorBrush(Color.FromRgb(66, 66, 66));

                this.btn_Skip.Background = new SolidColorBrush(Color.FromRgb(240, 240, 240));
                this.btn_Skip.Foreground = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                this.btn_Skip.BorderBrush = new SolidColorBrush(Color.FromRgb(66, 66, 66));

                this.btn_UnlockCSV.Background = new SolidColorBrush(Color.FromRgb(240, 240, 240));
                this.btn_UnlockCSV.Foreground = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                this.btn_UnlockCSV.BorderBrush = new SolidColorBrush(Color.FromRgb(66, 66, 66));

                this.lblInfoFile.Background = new SolidColorBrush(Color.FromRgb(240, 240, 240));
                this.lblInfoFile.Foreground = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                this.lblInfoFile.BorderBrush = new SolidColorBrush(Color.FromRgb(66, 66, 66));
            }
            else if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Fuchsia")
            {
                this.label_Change.Background = new SolidColorBrush(Color.FromRgb(241, 176, 235));

                this.btn_Unlock.Background = new SolidColorBrush(Color.FromRgb(251, 240, 249));
                this.btn_Unlock.Foreground = new SolidColorBrush(Color.FromRgb(127, 74, 126));
                this.btn_Unlock.BorderBrush = new SolidColorBrush(Color.FromRgb(241, 176, 235));

                this.btn_Next.Background = new SolidColorBrush(Color.FromRgb(251, 240, 249));
                this.btn_Next.Foreground = new SolidColorBrush(Color.FromRgb(127, 74, 126));
                this.btn_Next.BorderBrush = new SolidColorBrush(Color.FromRgb(241, 176, 235));

                this.btn_Prev.Background = new SolidColorBrush(Color.FromRgb(251, 240, 249));
                this.btn_Prev.Foreground = new SolidColorBrush(Color.FromRgb(127, 74, 126));
                this.btn_Prev.BorderBrush = new SolidColorBrush(Color.FromRgb(241, 176, 235));

                this.btn_UnlockCSV.Background = new SolidColorBrush(Color.FromRgb(251, 240, 249));
                this.btn_UnlockCSV.Foreground = new SolidColorBrush(Color.FromRgb(127, 74, 126));
                this.btn_UnlockCSV.BorderBrush = new SolidColorBrush(Color.FromRgb(241, 176, 235));

                this.btn_Skip.Background = new SolidColorBrush(Color.FromRgb(251, 240, 249));
                this.btn_Skip.Foreground = new SolidColorBrush(Color.FromRgb(127, 74, 126));
                this.btn_Skip.BorderBrush = new SolidColorBrush(Color.FromRgb(241, 176, 235));

                this.lblInfoFile.Background = new SolidColorBrush(Color.FromRgb(251, 240, 249));
                this.lblInfoFile.Foreground = new SolidColorBrush(Color.FromRgb(127, 74, 126));
                this.lblInfoFile.BorderBrush = new SolidColorBrush(Color.FromRgb(241, 176, 235));
            }
            else if (Kernel_Document_Converter.CForLaunchUp.m_Theme == "Green")
            {
                this.label_Change.Background = new SolidColorBrush(Color.FromRgb(165, 212, 141));

                this.btn_Unlock.Background = new SolidColorBrush(Color.FromRgb(238, 250, 231));
                this.btn_Unlock.Foreground = new SolidColorBrush(Color.FromRgb(64, 105, 45));
                this.btn_Unlock.BorderBrush = new SolidColorBrush(Color.FromRgb(165, 212, 141));

                this.btn_Next.Background = new SolidColorBrush(Color.FromRgb(238, 250, 231));
                this.btn_Next.Foreground = new SolidColorBrush(Color.FromRgb(64, 105, 45));
                this.btn_Next.BorderBrush = new SolidColorBrush(Color.FromRgb(165, 212, 141));

                this.btn_Prev.Background = new SolidColorBrush(Color.FromRgb(238, 250, 231));
                this.btn_Prev.Foreground = new SolidColorBrush(Color.FromRgb(64, 105, 45));
                this.btn_Prev.BorderBrush = new SolidColorBrush(Color.FromRgb(165, 212, 141));

                this.btn_Skip.Background = new SolidColorBrush(Color.FromRgb(238, 250, 231));
                this.btn_Skip.Foreground = new SolidColorBrush(Color.FromRgb(64, 105, 45));
                this.btn_Skip.BorderBrush = new SolidColorBrush(Color.FromRgb(165, 212, 141));

                this.btn_UnlockCSV.Background = new SolidColorBrush(Color.FromRgb(238, 250, 231));
                this.btn_UnlockCSV.Foreground = new SolidColorBrush(Color.FromRgb(64, 105, 45));
                this.btn_UnlockCSV.BorderBrush = new SolidColorBrush(Color.FromRgb(165, 212, 141));

                this.lblInfoFile.Background = new SolidColorBrush(Color.FromRgb(238, 250, 231));
                this.lblInfoFile.Foreground = new SolidColorBrush(Color.FromRgb(64, 105, 45));
                this.lblInfoFile.BorderBrush = new SolidColorBrush(Color.FromRgb(165, 212, 141));
            }
            else
            {
                this.label_Change.Background = new SolidColorBrush(Color.FromRgb(41, 128, 185));

                this.btn_Unlock.Background = new SolidColorBrush(Color.FromRgb(240, 247, 255));
                this.btn_Unlock.Foreground = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                this.btn_Unlock.BorderBrush = new SolidColorBrush(Color.FromRgb(41, 128, 185));

                this.btn_Next.Background = new SolidColorBrush(Color.FromRgb(240, 247, 255));
                this.btn_Next.Foreground = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                this.btn_Next.BorderBrush = new SolidColorBrush(Color.FromRgb(41, 128, 185));

                this.btn_Prev.Background = new SolidColorBrush(Color.FromRgb(240, 247, 255));
                this.btn_Prev.Foreground = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                this.btn_Prev.BorderBrush = new SolidColorBrush(Color.FromRgb(41, 128, 185));

                this.btn_Skip.Background = new SolidColorBrush(Color.FromRgb(240, 247, 255));
                this.btn_Skip.Foreground = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                this.btn_Skip.BorderBrush = new SolidColorBrush(Color.FromRgb(41, 128, 185));

                this.btn_UnlockCSV.Background = new SolidColorBrush(Color.FromRgb(240, 247, 255));
                this.btn_UnlockCSV.Foreground = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                this.btn_UnlockCSV.BorderBrush = new SolidColorBrush(Color.FromRgb(41, 128, 185));

                this.lblInfoFile.Background = new SolidColorBrush(Color.FromRgb(240, 247, 255));
                this.lblInfoFile.Foreground = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                this.lblInfoFile.BorderBrush = new SolidColorBrush(Color.FromRgb(41, 128, 185));
            }
        }
        /// <summary>
        /// Verifies the typed password for the file at iPreviewed. On success it records the pair,
        /// removes the file, and either closes the window when none remain or moves the view to a
        /// valid index. A wrong password usually surfaces as an exception from the library
        /// constructor, so the catch block at the end carries most failure messages.
        /// </summary>
        private void b_AddFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The password is tried only when it is non-null; otherwise the else branch at the
                // bottom shows the warning.
                if (this.pswdFile.Password != null)
                {
                    // The extension decides which library opens the file. Comparing after ToUpper
                    // makes the match case-insensitive, so "a.Docx" takes the Words branch. An
                    // extension matching none of the branches produces no action and no message.
                    string strFileType = Path.GetExtension(m_LockedFiles[iPreviewed]);
                    if (strFileType.ToUpper() == ".DOCX" || strFileType.ToUpper() == ".DOC" || strFileType.ToUpper() == ".ODT")
                    {
                        Aspose.Words.Loading.LoadOptions LoadOption = new Aspose.Words.Loading.LoadOptions();
                        // Sets the load format explicitly from the extension. ODT reaches the last
                        // else only because the outer condition allowed just DOCX, DOC and ODT.
                        if (strFileType.ToUpper() == ".DOCX")
                        {
                            LoadOption.LoadFormat = Aspose.Words.LoadFormat.Docx;
                        }
                        else if (strFileType.ToUpper() == ".DOC")
                        {
                            LoadOption.LoadFormat = Aspose.Words.LoadFormat.Doc;
                        }
                        else
                        {
                            LoadOption.LoadFormat = Aspose.Words.LoadFormat.Odt;
                        }
                        LoadOption.Password = this.pswdFile.Password;

                        // Constructing the Document is the actual password check. A wrong password
                        // throws before any state changes, so nothing is recorded or removed in
                        // that case.
                        Aspose.Words.Document doc = new Aspose.Words.Document(m_LockedFiles[iPreviewed], LoadOption);
                        if (doc != null)
                        {
                            // The pair is recorded before RemoveAt below. After the removal, the
                            // same index refers to the next file or lies past the end.
                            MainHomePage.m_filePassword.Add(new string[] { m_LockedFiles[iPreviewed], this.pswdFile.Password });

                            m_LockedFiles.RemoveAt(iPreviewed);

                            // An empty list means this was the last locked file, so the success
                            // flag is set and the window closes without updating the labels.
                            if (m_LockedFiles.Count == 0)
                            {
                                m_boolUnlocked = true;
                                MessageBox.Show(this, "Document File's password successfully verified.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                                this.Close();
                            }
                            else
                            {
                                // With two or more files left, Prev and Next are enabled by
                                // position. With exactly one left, both are disabled because there
                                // is nowhere to move.
                                if (m_LockedFiles.Count > 1)
                                {
                                    this.btn_Prev.IsEnabled = iPreviewed > 0;
                                    this.btn_Next.IsEnabled = iPreviewed < m_LockedFiles.Count - 1;
                                }
                                else
                                {
                                    this.btn_Prev.IsEnabled = false;
                                    this.btn_Next.IsEnabled = false;
                                }

                                this.lbl_Locked.Content = "Locked: " + m_LockedFiles.Count.ToString();
                                // If iPreviewed still fits, it now points at the file that
                                // followed the removed one. Otherwise the removed file was last,
                                // so the index steps back one. For example, with 3 files and
                                // iPreviewed 2, removal leaves a count of 2. Since 2 > 2 is false,
                                // iPreviewed becomes 1 and the label reads "File 2 of 2".
                                if (m_LockedFiles.Count > iPreviewed)
                                {
                                    this.lblInfoFile.Content = "File " + (iPreviewed + 1).ToString() + " of " + m_LockedFiles.Count.ToString();
                                    funToDisplayInfo(m_LockedFiles[iPreviewed]);
                                }
                                else
                                {
                                    iPreviewed -= 1;
                                    this.lblInfoFile.Content = "File " + (iPreviewed + 1).ToString() + " of " + m_LockedFiles.Count.ToString();
                                    funToDisplayInfo(m_LockedFiles[iPreviewed]);
                                }

                            }

                        }
                        else
                        {
                            // error 
                            MessageBox.Show(this, "Please enter a valid password to unlock.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);

                        }
                    }
                    else if (strFileType.ToUpper() == ".PPTX" || strFileType.ToUpper() == ".PPT")
                    {
                        // Reads only the presentation's info and checks the password against it.
                        // The presentation is not opened, so a wrong password gives a false result
                        // rather than an exception.
                        Aspose.Slides.IPresentationInfo slidePresentation = Aspose.Slides.PresentationFactory.Instance.GetPresentationInfo(m_LockedFiles[iPreviewed]);

                        // Check is File Protected or Encrypted
                        if (slidePresentation != null && slidePresentation.IsEncrypted == true)
                        {
                            // Check entered password is right or wrong
                            if (slidePresentation.CheckPassword(this.pswdFile.Password))
                            {
                                MainHomePage.m_filePassword.Add(new string[] { m_LockedFiles[iPreviewed], this.pswdFile.Password });

                                m_LockedFiles.RemoveAt(iPreviewed);

                                if (m_LockedFiles.Count == 0)
                                {
                                    m_boolUnlocked = true;
                                    MessageBox.Show(this, "Document File's password successfully verified.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                                    this.Close();
                                }
                                else
                                {
                                    if (m_LockedFiles.Count > 1)
                                    {
                                        // Same button and index handling as the Words branch.
                                        // iPreviewed has not moved yet, so the Next check uses the
                                        // already reduced count.
                                        this.btn_Prev.IsEnabled = iPreviewed > 0;
                                        this.btn_Next.IsEnabled = iPreviewed < m_LockedFiles.Count - 1;
                                    }
                                    else
                                    {
                                        this.btn_Prev.IsEnabled = false;
                                        this.btn_Next.IsEnabled = false;
                                    }

                                    this.lbl_Locked.Content = "Locked: " + m_LockedFiles.Count.ToString();
                                    if (m_LockedFiles.Count > iPreviewed)
                                    {
                                        this.lblInfoFile.Content = "File " + (iPreviewed + 1).ToString() + " of " + m_LockedFiles.Count.ToString();
                                        funToDisplayInfo(m_LockedFiles[iPreviewed]);
                                    }
                                    else
                                    {
                                        iPreviewed -= 1;
                                        this.lblInfoFile.Content = "File " + (iPreviewed + 1).ToString() + " of " + m_LockedFiles.Count.ToString();
                                        funToDisplayInfo(m_LockedFiles[iPreviewed]);
                                    }

                                }
                            }
                            else
                            {
                                // Wrong Password
                                MessageBox.Show(this, "Please enter a valid password to unlock.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                        }
                    }
                    else if (strFileType.ToUpper() == ".ODS" || strFileType.ToUpper() == ".XLSX" || strFileType.ToUpper() == ".XLS")
                    {
                        // XLSX and ODS get an explicit format. XLS falls through to a LoadOptions
                        // built with no format argument.
                        Aspose.Cells.LoadOptions LoadOption = null;
                        if (strFileType.ToUpper() == ".XLSX")
                        {
                            LoadOption = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Xlsx);
                        }
                        else if (strFileType.ToUpper() == ".ODS")
                        {
                            LoadOption = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Ods);
                        }
                        else
                        {
                            LoadOption = new Aspose.Cells.LoadOptions();
                        }
                        LoadOption.Password = this.pswdFile.Password;

                        // As with Words, building the Workbook is the password check, and a wrong
                        // password reaches the catch block as an exception.
                        Aspose.Cells.Workbook workbook = new Aspose.Cells.Workbook(m_LockedFiles[iPreviewed], LoadOption);
                        if (workbook != null)
                        {
                            MainHomePage.m_filePassword.Add(new string[] { m_LockedFiles[iPreviewed], this.pswdFile.Password });

                            m_LockedFiles.RemoveAt(iPreviewed);

                            if (m_LockedFiles.Count == 0)
                            {
                                m_boolUnlocked = true;
                                MessageBox.Show(this, "Document File's password successfully verified.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                                this.Close();
                            }
                            else
                            {
                                if (m_LockedFiles.Count > 1)
                                {
                                    this.btn_Prev.IsEnabled = iPreviewed > 0;
                                    this.btn_Next.IsEnabled = iPreviewed < m_LockedFiles.Count - 1;
                                }
                                else
                                {
                                    this.btn_Prev.IsEnabled = false;
                                    this.btn_Next.IsEnabled = false;
                                }

                                this.lbl_Locked.Content = "Locked: " + m_LockedFiles.Count.ToString();
                                if (m_LockedFiles.Count > iPreviewed)
                                {
                                    this.lblInfoFile.Content = "File " + (iPreviewed + 1).ToString() + " of " + m_LockedFiles.Count.ToString();
                                    funToDisplayInfo(m_LockedFiles[iPreviewed]);
                                }
                                else
                                {
                                    iPreviewed -= 1;
                                    this.lblInfoFile.Content = "File " + (iPreviewed + 1).ToString() + " of " + m_LockedFiles.Count.ToString();
                                    funToDisplayInfo(m_LockedFiles[iPreviewed]);
                                }

                            }

                        }
                        else
                        {
                            // error 
                            MessageBox.Show(this, "Please enter a valid password to unlock.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);

                        }
                    }
                    else if (strFileType.ToUpper() == ".PDF")
                    {
                        using Aspose.Pdf.Document pdfDocument = new Aspose.Pdf.Document(m_LockedFiles[iPreviewed], this.pswdFile.Password);

                        if (pdfDocument != null)
                        {
                            // The PDF is opened with the password by the using declaration above
                            // and disposed at the end of this block. Only a document with at least
                            // one page counts as unlocked; one with zero pages stays in the list
                            // with no message.
                            if (pdfDocument.Pages.Count > 0)
                            {

                                MainHomePage.m_filePassword.Add(new string[] { m_LockedFiles[iPreviewed], this.pswdFile.Password });

                                m_LockedFiles.RemoveAt(iPreviewed);

                                if (m_LockedFiles.Count == 0)
                                {
                                    m_boolUnlocked = true;
                                    MessageBox.Show(this, "Document File's password successfully verified.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                                    this.Close();
                                }
                                else
                                {
                                    if (m_LockedFiles.Count > 1)
                                    {
                                        this.btn_Prev.IsEnabled = iPreviewed > 0;
                                        this.btn_Next.IsEnabled = iPreviewed < m_LockedFiles.Count - 1;
                                    }
                                    else
                                    {
                                        this.btn_Prev.IsEnabled = false;
                                        this.btn_Next.IsEnabled = false;
                                    }

                                    // The PDF branch repeats the same relabeling and index
                                    // pull-back used by the other three formats.
                                    this.lbl_Locked.Content = "Locked: " + m_LockedFiles.Count.ToString();
                                    if (m_LockedFiles.Count > iPreviewed)
                                    {
                                        this.lblInfoFile.Content = "File " + (iPreviewed + 1).ToString() + " of " + m_LockedFiles.Count.ToString();
                                        funToDisplayInfo(m_LockedFiles[iPreviewed]);
                                    }
                                    else
                                    {
                                        iPreviewed -= 1;
                                        this.lblInfoFile.Content = "File " + (iPreviewed + 1).ToString() + " of " + m_LockedFiles.Count.ToString();
                                        funToDisplayInfo(m_LockedFiles[iPreviewed]);
                                    }

                                }

                            }
                        }
                        else
                        {
                            // error 
                            MessageBox.Show(this, "Please enter a valid password to unlock.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);

                        }
                    }
                }
                else
                {
                    // error 
                    MessageBox.Show(this, "Please enter a valid password to unlock.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);

                }
            }
            catch (Exception ex)
            {
                // The exception message is compared in lower case, so the library's "Invalid
                // password." text becomes the friendly warning. Any other failure, such as a
                // missing file, shows the raw exception message.
                if (ex.Message.ToLower() == "invalid password.")
                {
                    MessageBox.Show(this, "Please enter a valid password to unlock.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    // error 
                    MessageBox.Show(this, ex.Message, Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Sets the title, the counts and the first file's details. With an empty m_LockedFiles,
        /// the index into element 0 throws and the empty catch leaves the window partly filled in.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Title = Kernel_Document_Converter.CForLaunchUp.m_AppNameView;

                // With several files, only Prev is disabled here, since the view starts at index
                // 0. Next keeps whatever state the XAML gives it.
                if (m_LockedFiles.Count > 1)
                {
                    this.btn_Prev.IsEnabled = false;
                }
                else
                {
                    this.btn_Prev.IsEnabled = false;
                    this.btn_Next.IsEnabled = false;
                }

                this.lbl_Locked.Content = "Locked: " + m_LockedFiles.Count.ToString();

                this.lblInfoFile.Content = "File 1 of " + m_LockedFiles.Count.ToString();

                // Always starts at the first file, matching the initial iPreviewed value of 0.
                funToDisplayInfo(m_LockedFiles[0]);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Fills tb_Info with bold captions followed by the file's full path, size, and UTC
        /// creation and modification times. Called after every change to iPreviewed.
        /// </summary>
        public void funToDisplayInfo(string strName)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(strName);

                // For a path that no longer exists, the old inlines are not cleared, so the
                // previous file's details stay on screen.
                if (fileInfo.Exists)
                {
                    this.tb_Info.Inlines.Clear();
                    this.tb_Info.Inlines.Add(new Run("File Name: ") { FontWeight = FontWeights.Bold });
                    this.tb_Info.Inlines.Add(new Run(fileInfo.FullName + "\n\n"));
                    this.tb_Info.Inlines.Add(new Run("File Size: ") { FontWeight = FontWeights.Bold });
                    // Integer division truncates, so 1500 bytes shows as 1 KB and anything under
                    // 1024 bytes shows as 0 KB.
                    this.tb_Info.Inlines.Add(new Run((fileInfo.Length / 1024).ToString() + " KB\n"));
                    this.tb_Info.Inlines.Add(new Run("Creation Time: ") { FontWeight = FontWeights.Bold });
                    // UTC times are formatted with the current culture's default DateTime pattern.
                    this.tb_Info.Inlines.Add(new Run(fileInfo.CreationTimeUtc.ToString() + "\n"));
                    this.tb_Info.Inlines.Add(new Run("Last modified: ") { FontWeight = FontWeights.Bold });
                    this.tb_Info.Inlines.Add(new Run(fileInfo.LastWriteTimeUtc.ToString() + "\n"));
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Steps back one file. The lower bound is never checked here; it relies on Prev being
        /// disabled at index 0. Reaching 0 disables Prev, and any backward step re-enables Next.
        /// </summary>
        private void btn_Prev_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                iPreviewed -= 1;
                if (iPreviewed == 0)
                {
                    this.btn_Prev.IsEnabled = false;
                    this.btn_Next.IsEnabled = true;
                    this.lblInfoFile.Content = "File " + (iPreviewed + 1).ToString() + " of " + m_LockedFiles.Count.ToString();
                    funToDisplayInfo(m_LockedFiles[iPreviewed]);
                }
                else
                {
                    this.btn_Next.IsEnabled = true;
                    this.lblInfoFile.Content = "File " + (iPreviewed + 1).ToString() + " of " + m_LockedFiles.Count.ToString();
                    funToDisplayInfo(m_LockedFiles[iPreviewed]);
                }

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Steps forward one file and relies on Next being disabled at the last index. For example,
        /// with 3 files, moving from index 1 to 2 equals Count - 1, so Next is disabled and Prev
        /// enabled.
        /// </summary>
        private void btn_Next_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                iPreviewed += 1;
                if (iPreviewed == (m_LockedFiles.Count - 1))
                {
                    this.btn_Next.IsEnabled = false;
                    this.btn_Prev.IsEnabled = true;
                    this.lblInfoFile.Content = "File " + (iPreviewed + 1).ToString() + " of " + m_LockedFiles.Count.ToString();
                    funToDisplayInfo(m_LockedFiles[iPreviewed]);
                }
                else
                {
                    this.btn_Prev.IsEnabled = true;
                    this.lblInfoFile.Content = "File " + (iPreviewed + 1).ToString() + " of " + m_LockedFiles.Count.ToString();
                    funToDisplayInfo(m_LockedFiles[iPreviewed]);
                }

            }
            catch (Exception) { }
        }

        /// <summary>
        /// Tries passwords from a chosen CSV against every locked file in one pass. It then reports
        /// how many were unlocked and adjusts the view the same way as a single unlock. Any
        /// exception outside the per-file try, such as an unreadable or malformed CSV, is caught
        /// and ignored silently.
        /// </summary>
        private void btn_UnlockCSV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Multiselect = false;
                openFileDialog.Filter = "CSV File (*.csv)|*.csv";

                if (openFileDialog.ShowDialog() == true)
                {
                    if (openFileDialog.FileName != null)
                    {
                        using (var reader = new StreamReader(openFileDialog.FileName))
                        using (var csv = new CsvReader(reader, CultureInfo.InvariantCulture))
                        {
                            // All rows are read into memory first, so the CSV reader is not needed
                            // while files are being opened.
                            List<filePassword> records = csv.GetRecords<filePassword>().ToList();
                            // The count before the import is kept so the number unlocked can be
                            // computed afterwards.
                            int iTotalFilesLock = m_LockedFiles.Count;
                            // Walks the list from the end. RemoveAt(i - 1) then only shifts
                            // entries already visited, so no file is skipped.
                            for (int i = m_LockedFiles.Count; i > 0; i--)
                            {
                                string strName = m_LockedFiles[i - 1];

                                // Only the first row whose FileName matches is used. Every outcome
                                // for it (success, wrong password or null password) ends with a
                                // break, so a duplicate row for the same file is never tried.
                                for (int j = 0; j < records.Count; j++)
                                {
                                    filePassword itemRow = records[j];
                                    if (itemRow.FileName == strName)
                                    {
                                        // A matching row with a null Password leaves the file
                                        // locked and stops searching for that file.
                                        if (itemRow.Password != null)
                                        {
                                            try
                                            {
                                                string strFileType = Path.GetExtension(strName);
                                                // Same extension dispatch as the Unlock button, but
                                                // using the CSV password and without messages per
                                                // file.
                                                if (strFileType.ToUpper() == ".DOCX" || strFileType.ToUpper() == ".DOC" || strFileType.ToUpper() == ".ODT")
                                                {
                                                    Aspose.Words.Loading.LoadOptions LoadOption = new Aspose.Words.Loading.LoadOptions();
                                                    if (strFileType.ToUpper() == ".DOCX")
                                                    {
                                                        LoadOption.LoadFormat = Aspose.Words.LoadFormat.Docx;
                                                    }
                                                    else if (strFileType.ToUpper() == ".DOC")
                                                    {
                                                        LoadOption.LoadFormat = Aspose.Words.LoadFormat.Doc;
                                                    }
                                                    else
                                                    {
                                                        LoadOption.LoadFormat = Aspose.Words.LoadFormat.Odt;
                                                    }

                                                    LoadOption.Password = itemRow.Password;

                                                    // A wrong password throws here, and the catch below
                                                    // simply stops trying this file, which stays in the
                                                    // list.
                                                    Aspose.Words.Document doc = new Aspose.Words.Document(strName, LoadOption);
                                                    if (doc != null)
                                                    {
                                                        // m_LockedFiles[i - 1] is still strName at this
                                                        // point, because nothing has been removed for this
                                                        // index yet.
                                                        MainHomePage.m_filePassword.Add(new string[] { m_LockedFiles[i - 1], itemRow.Password });

                                                        m_LockedFiles.RemoveAt(i - 1);


                                                    }
                                                }
                                                else if (strFileType.ToUpper() == ".PPTX" || strFileType.ToUpper() == ".PPT")
                                                {
                                                    // As with the Unlock button, a presentation not
                                                    // reported as encrypted is left in the list.
                                                    Aspose.Slides.IPresentationInfo slidePresentation = Aspose.Slides.PresentationFactory.Instance.GetPresentationInfo(strName);

                                                    // Check is File Protected or Encrypted
                                                    if (slidePresentation != null && slidePresentation.IsEncrypted == true)
                                                    {
                                                        // Check entered password is right or wrong
                                                        if (slidePresentation.CheckPassword(itemRow.Password))
                                                        {
                                                            MainHomePage.m_filePassword.Add(new string[] { m_LockedFiles[i - 1], itemRow.Password });

                                                            m_LockedFiles.RemoveAt(i - 1);


                                                        }
                                                    }
                                                }
                                                else if (strFileType.ToUpper() == ".ODS" || strFileType.ToUpper() == ".XLSX" || strFileType.ToUpper() == ".XLS")
                                                {
                                                    Aspose.Cells.LoadOptions LoadOption = null;
                                                    if (strFileType.ToUpper() == ".XLSX")
                                                    {
                                                        LoadOption = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Xlsx);
                                                    }
                                                    else if (strFileType.ToUpper() == ".ODS")
                                                    {
                                                        LoadOption = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Ods);
                                                    }
                                                    else
                                                    {
                                                        LoadOption = new Aspose.Cells.LoadOptions();
                                                    }

                                                    LoadOption.Password = itemRow.Password;

                                                    // XLS again uses default LoadOptions; a wrong
                                                    // password throws into the per-file catch.
                                                    Aspose.Cells.Workbook workbook = new Aspose.Cells.Workbook(strName, LoadOption);
                                                    if (workbook != null)
                                                    {

                                                        MainHomePage.m_filePassword.Add(new string[] { m_LockedFiles[i - 1], itemRow.Password });

                                                        m_LockedFiles.RemoveAt(i - 1);

                                                    }

                                                }
                                                else if (strFileType.ToUpper() == ".PDF")
                                                {
                                                    using Aspose.Pdf.Document pdfDocument = new Aspose.Pdf.Document(strName, itemRow.Password);

                                                    if (pdfDocument != null)
                                                    {
                                                        // Only a PDF that opens with at least one page is
                                                        // recorded and removed.
                                                        if (pdfDocument.Pages.Count > 0)
                                                        {

                                                            MainHomePage.m_filePassword.Add(new string[] { m_LockedFiles[i - 1], itemRow.Password });

                                                            m_LockedFiles.RemoveAt(i - 1);


                                                        }
                                                    }

                                                }

                                                // Stops the row search once the matching row has
                                                // been tried, whether or not the file was unlocked.
                                                break;
                                            }
                                            catch (Exception)
                                            {

                                                // Any failure while opening this file is swallowed,
                                                // so the remaining files are still processed.
                                                break;
                                            }

                                        }
                                        else
                                        {
                                            // error 
                                            break;
                                        }
                                    }
                                }
                            }


                            // Every file unlocked: set the shared flag and close, as a single
                            // unlock does.
                            if (m_LockedFiles.Count == 0)
                            {
                                m_boolUnlocked = true;
                                MessageBox.Show(this, "Document File's password successfully verified.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                                this.Close();
                            }
                            else
                            {

                                // An unchanged count means no row unlocked anything, including
                                // when no FileName matched.
                                if (iTotalFilesLock == m_LockedFiles.Count)
                                {
                                    MessageBox.Show(this, "CSV not contains right password for any document file.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
                                }
                                else
                                {
                                    // Example: with locked [a, b, c] and CSV rows for c and a, the
                                    // loop removes c at i = 3, finds nothing for b, and removes a
                                    // at i = 1. That leaves [b], so 3 - 1 = 2 is reported.
                                    int iUnlocked = iTotalFilesLock - m_LockedFiles.Count;
                                    MessageBox.Show(this, "Total " + iUnlocked.ToString() + " documents unlocked using CSV file.", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                                }

                                // Same Prev and Next rule as the single unlock, applied to the
                                // list after the import.
                                if (m_LockedFiles.Count > 1)
                                {
                                    this.btn_Prev.IsEnabled = iPreviewed > 0;
                                    this.btn_Next.IsEnabled = iPreviewed < m_LockedFiles.Count - 1;
                                }
                                else
                                {
                                    this.btn_Prev.IsEnabled = false;
                                    this.btn_Next.IsEnabled = false;
                                }

                                this.lbl_Locked.Content = "Locked: " + m_LockedFiles.Count.ToString();
                                // iPreviewed is kept as long as it fits. If files before it were
                                // removed, that index may now show a different file.
                                if (m_LockedFiles.Count > iPreviewed)
                                {
                                    this.lblInfoFile.Content = "File " + (iPreviewed + 1).ToString() + " of " + m_LockedFiles.Count.ToString();
                                    funToDisplayInfo(m_LockedFiles[iPreviewed]);
                                }
                                else
                                {
                                    // Several files may have been removed, so the index is clamped
                                    // to the last entry instead of being decremented once.
                                    iPreviewed = m_LockedFiles.Count - 1;
                                    this.lblInfoFile.Content = "File " + (iPreviewed + 1).ToString() + " of " + m_LockedFiles.Count.ToString();
                                    funToDisplayInfo(m_LockedFiles[iPreviewed]);
                                }

                            }

                        }
                    }

                }
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Confirms with the user, then sets the skip flag and closes. m_LockedFiles keeps any
        /// files not yet unlocked.
        /// </summary>
        private void btn_Skip_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show(this, "Are you sure to skip locked files?", Kernel_Document_Converter.CForLaunchUp.m_AppNameView, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                m_boolSkip_Locked = true;
                this.Close();
            }
        }
    }
}
