/*
 * Collects a document conversion request from the user and hands it to a modal Convert_Process
 * window. The target format comes from a grid of radio buttons (r1a through r5e), and clicking a
 * format's label checks the matching button. The page filter mode comes from cbx_PageFilter: index
 * 3 (Range) and 4 (Number) show the tx_pf text box and are validated, while indexes 0 to 2 (All,
 * Even, Odd) need no text. Both convert handlers follow the same order: the license flags on
 * CForLaunchUp, then a non-empty destination folder, then page-filter validation, then filling in
 * and showing Convert_Process.
 */
using Microsoft.Win32;
using JalnoRa;
using Kernel_Document_Converter;
using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Text.RegularExpressions;

namespace JalnoRa
{
    /// <summary>
    /// Interaction logic for Convert_Options.xaml
    /// </summary>
    /// 
    public partial class Convert_Options : Window
    {
        /// <summary>
        /// Builds the window from its XAML; the named controls used by every handler below exist
        /// only after this runs.
        /// </summary>
        public Convert_Options()
        {
            // Creates r1a–r5e, cbx_PageFilter, tx_pf, l_range, l_number and tx_DesPath from the
            // markup, so it has to come before any code that reads them.
            InitializeComponent();
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
        }

        private void b_Convert_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void b_Convert_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void Label_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Maps the checked format radio button to the format name passed to Convert_Process as
        /// m_DestinationType. Buttons are tested in a fixed order (rows r1 to r5, columns a to e),
        /// and the first checked one wins. If none is checked, the result stays the empty string it
        /// starts as. The names match the label texts in Label_MouseLeftButtonDown, so a label
        /// click followed by this call returns that label's text.
        /// </summary>
        public String funToReturnSaveType()
        {
            // Returned unchanged when no radio button in the grid is checked.
            string desType = "";
            if (r1a.IsChecked == true)
            {
                desType = "DOCX";
                r1a.IsChecked = true;
            }
            else if (r1b.IsChecked == true)
            {
                desType = "DOC";
                r1b.IsChecked = true;
            }
            else if (r1c.IsChecked == true)
            {
                desType = "ODT";
                r1c.IsChecked = true;
            }
            else if (r1d.IsChecked == true)
            {
                desType = "RTF";
                r1d.IsChecked = true;
            }
            else if (r1e.IsChecked == true)
            {
                desType = "TXT";
                r1e.IsChecked = true;
            }
            else if (r2a.IsChecked == true)
            {
                desType = "PPT";
                r2a.IsChecked = true;
            }
            else if (r2b.IsChecked == true)
            {
                desType = "PPTX";
                r2b.IsChecked = true;
            }
            else if (r2c.IsChecked == true)
            {
                desType = "PDF";
                r2c.IsChecked = true;
            }
            else if (r2d.IsChecked == true)
            {
                desType = "XPS";
                r2d.IsChecked = true;
            }
            else if (r2e.IsChecked == true)
            {
                desType = "OXPS";
                r2e.IsChecked = true;
            }
            else if (r3a.IsChecked == true)
            {
                desType = "XLS";
                r3a.IsChecked = true;
            }
            else if (r3b.IsChecked == true)
            {
                desType = "XLSX";
                r3b.IsChecked = true;
            }
            else if (r3c.IsChecked == true)
            {
                desType = "ODS";
                r3c.IsChecked = true;
            }
            else if (r3d.IsChecked == true)
            {
                desType = "CSV";
                r3d.IsChecked = true;
            }
            else if (r3e.IsChecked == true)
            {
                desType = "EPUB";
                r3e.IsChecked = true;
            }
            else if (r4a.IsChecked == true)
            {
                desType = "HTML";
                r4a.IsChecked = true;
            }
            else if (r4b.IsChecked == true)
            {
                desType = "MHTML";
                r4b.IsChecked = true;
            }
            else if (r4c.IsChecked == true)
            {
                desType = "JPEG";
                r4c.IsChecked = true;
            }
            else if (r4d.IsChecked == true)
            {
                desType = "BMP";
                r4d.IsChecked = true;
            }
            else if (r4e.IsChecked == true)
            {
                desType = "EMF";
                r4e.IsChecked = true;
            }
            else if (r5a.IsChecked == true)
            {
                desType = "TIFF";
                r5a.IsChecked = true;
            }
            else if (r5b.IsChecked == true)
            {
                desType = "PNG";
                r5b.IsChecked = true;
            }
            else if (r5c.IsChecked == true)
            {
                desType = "GIF";
                r5c.IsChecked = true;
            }
            else if (r5d.IsChecked == true)
            {
                desType = "SVG";
                r5d.IsChecked = true;
            }
            else if (r5e.IsChecked == true)
            {
                desType = "JPG";
                r5e.IsChecked = true;
            }
            return desType;
        }

        /// <summary>
        /// Checks the page filter text for the current cbx_PageFilter mode and returns true if the
        /// conversion may go ahead. Each failure path shows its own message box before returning
        /// false, so callers only need to test the result. Modes other than 3 and 4 skip every
        /// check and return true.
        /// </summary>
        public Boolean funToValidatePageFilter(string str)
        {
            try
            {// 1-2,4
                // Range mode: the text must be comma-separated "from-to" pairs of positive whole
                // numbers, with from not greater than to. For example, "1-2,4-6" passes, "4" fails
                // because it has no hyphen, "5-3" fails with the From/To message, and "0-3" fails
                // because of the zero.
                if(cbx_PageFilter.SelectedIndex==3)//Range
                {
                    // A first pass over the whole string allows only digits, commas and hyphens.
                    // An empty string fails here because the pattern needs at least one character.
                    string pattern = @"^[0-9,-]+$";
                    if (!Regex.IsMatch(str, pattern))
                    {
                        MessageBox.Show(this, "Please enter valid page filter.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                        return false;
                    }

                    // Split on commas and check each piece on its own. A trailing or doubled
                    // comma, as in "1-2,", gives an empty piece that fails the per-piece pattern
                    // below.
                    string[] strArr = str.Split(",");
                    foreach(string s in strArr)
                    {
                        string pattern1 = @"^[0-9-]+$";
                        if (!Regex.IsMatch(s, pattern1))
                        {
                            MessageBox.Show(this, "Please enter valid page filter.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                            return false;
                        }

                        // Exactly one hyphen per piece. This rejects bare numbers such as "4" and
                        // chained ranges such as "1-2-3".
                        if(s.Count(c => c == '-') != 1)
                        {
                            MessageBox.Show(this, "Please enter valid page filter.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                            return false;
                        }

                        // With one hyphen, the split always yields two parts, though either part
                        // may be empty (for example "-3").
                        string[] strRangeval = s.Split("-");

                        if (strRangeval.Length != 2)
                        {
                            MessageBox.Show(this, "Please enter valid page filter.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                            return false;
                        }

                        // An empty part or a number too large for int makes int.Parse throw. The
                        // outer catch turns that into the format message and a false result.
                        int iFrom = int.Parse(strRangeval[0]);
                        int iTo = int.Parse(strRangeval[1]);

                        // Page numbers are 1-based, so a zero at either end is rejected. Negative
                        // values can't reach this point because the hyphen is taken as the
                        // separator.
                        if (iTo == 0 || iFrom == 0)
                        {
                            MessageBox.Show(this, "Please enter valid page filter.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                            return false;
                        }
                        // Equal ends are allowed, so "3-3" passes as a one-page range.
                        if (iTo < iFrom)
                        {
                            MessageBox.Show(this, "\"From\" range can't be greater than \"To\" range..", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                            return false;
                        }
                    }
                }
                else if(cbx_PageFilter.SelectedIndex == 4)//Number
                {
                    // Hyphens are not allowed here, so ranges are rejected in this mode.
                    string pattern = @"^[0-9,]+$";
                    if (!Regex.IsMatch(str, pattern))
                    {
                        MessageBox.Show(this, "Please enter valid page filter.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                        return false;
                    }
                    string[] strarr = str.Split(",");
                    Boolean isLess = false;
                    // Every entry is parsed before the result is decided. An empty entry from
                    // "1,,2", or a value that overflows int, throws and goes to the catch instead.
                    foreach (string s in strarr)
                    {
                        if (int.Parse(s) < 1)
                        {
                            isLess = true;
                        }
                    }
                    if (isLess)
                    {
                        MessageBox.Show(this, "Please enter valid page filter.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                        return false;
                    }
                }
            }
            catch(Exception)
            {
                MessageBox.Show(this,"The input string '' was not in a correct format", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }            
            return true;
        }

        /// <summary>
        /// Lets the user pick a format by clicking its caption. The label's Content text is
        /// compared with each format name, and the matching radio button is checked. Text that
        /// matches no name leaves the selection unchanged. Because the buttons are checked here
        /// rather than read, funToReturnSaveType later picks up the choice.
        /// </summary>
        private void Label_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Label lbl = sender as Label;
            if (lbl.Content.ToString() == "DOCX")
            {
                r1a.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "DOC")
            {
                r1b.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "ODT")
            {
                r1c.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "RTF")
            {
                r1d.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "TXT")
            {
                r1e.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "PPT")
            {
                r2a.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "PPTX")
            {
                r2b.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "PDF")
            {
                r2c.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "XPS")
            {
                r2d.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "OXPS")
            {
                r2e.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "XLS")
            {
                r3a.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "XLSX")
            {
                r3b.IsChecked = true;
            }else if (lbl.Content.ToString() == "ODS")
            {
                r3c.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "CSV")
            {
                r3d.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "EPUB")
            {
                r3e.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "HTML")
            {
                r4a.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "MHTML")
            {
                r4b.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "JPEG")
            {
                r4c.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "BMP")
            {
                r4d.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "EMF")
            {
                r4e.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "TIFF")
            {
                r5a.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "PNG")
            {
                r5b.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "GIF")
            {
                r5c.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "SVG")
            {
                r5d.IsChecked = true;
            }
            else if (lbl.Content.ToString() == "JPG")
            {
                r5e.IsChecked = true;
            }
        }

        /// <summary>
        /// Shows the page filter text box only for the modes that take typed input. For Range and
        /// Number, exactly one of the two hint labels (l_range or l_number) is made visible.
        /// </summary>
        private void cbx_PageFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(cbx_PageFilter.SelectedIndex==3)
            {
                tx_pf.Visibility = Visibility.Visible;
                l_range.Visibility = Visibility.Visible; 
                l_number.Visibility = Visibility.Hidden; 
            }
            else if (cbx_PageFilter.SelectedIndex == 4)
            {
                tx_pf.Visibility = Visibility.Visible;
                l_range.Visibility = Visibility.Hidden;
                l_number.Visibility = Visibility.Visible;
            }
            else
            {
                // The null checks let this branch run before the text box and labels exist, as can
                // happen when the combo box selection is set while the XAML is still loading.
                if (tx_pf != null) { tx_pf.Visibility =Visibility.Hidden; }
                if (l_range != null) { l_range.Visibility = Visibility.Hidden; }
                if (l_number !=null) { l_number.Visibility = Visibility.Hidden; }
            }
        }

        /// <summary>
        /// Starts a conversion once every precondition holds, in this order: license flags,
        /// destination folder, page filter. The Convert_Process window is given the chosen format,
        /// folder and filter settings, then shown modally, so this handler returns only after it
        /// closes. Any exception raised along the way is shown to the user as a warning with its
        /// message.
        /// </summary>
        private void button_Convert_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When either license flag is set, no conversion starts. The user is only asked
                // whether to buy, and answering Yes opens the purchase page through the shell's
                // default handler.
                if (CForLaunchUp.m_bExpiredVersion || CForLaunchUp.m_bFreeVersion)
                {
                    MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(this, "Please buy product license and activate to continue." + "\n" +
                    "Do you want to buy?", CForLaunchUp.m_AppNameView, System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (messageBoxResult == MessageBoxResult.Yes)
                    {
                        try
                        {
                            // UseShellExecute is needed so the address is opened by the system's
                            // registered handler rather than run as a program. A failure to launch
                            // is ignored, so the window stays open.
                            Process.Start(new ProcessStartInfo("https://free.converter.example/document-converter/#Upgrade") { UseShellExecute = true });
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
                else if (tx_DesPath.Text != null && tx_DesPath.Text != "")
                {
                    // Only the Range and Number modes carry filter text, so only they take part in
                    // the two checks that follow.
                    if (cbx_PageFilter.SelectedIndex == 3 || cbx_PageFilter.SelectedIndex == 4)
                    {
                        if(tx_pf.Text == null)
                        {
                            System.Windows.MessageBox.Show(this, "Please enter page filter criteria.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                    }
                    
                    if (cbx_PageFilter.SelectedIndex == 3 || cbx_PageFilter.SelectedIndex == 4)
                    {
                        // On a false result, nothing more happens here, because the validator has
                        // already told the user what was wrong.
                        if (funToValidatePageFilter(tx_pf.Text))
                        {
                            Convert_Process convert_ = new Convert_Process();
                            convert_.Owner = this;
                            // The format is read at the moment of the click, so changes made up to
                            // this point are included.
                            convert_.m_DestinationType = funToReturnSaveType();
                            convert_.m_DestinationPath = tx_DesPath.Text;
                            convert_.m_PageFilter = tx_pf.Text;
                            // m_PageFilterType receives "Range" or "Number" here, matching the
                            // mode that was just validated, and m_PageFilter carries the raw text.
                            if (cbx_PageFilter.SelectedIndex == 3)
                            {
                                convert_.m_PageFilterType = "Range";
                            }
                            if (cbx_PageFilter.SelectedIndex == 4)
                            {
                                convert_.m_PageFilterType = "Number";
                            }
                            convert_.ShowDialog();
                        }                        
                    }
                    else
                    {
                        // The filter-free modes send no m_PageFilter text, only the mode name.
                        Convert_Process convert_ = new Convert_Process();
                        convert_.Owner = this;
                        // Indexes 0, 1 and 2 map to "All", "Even" and "Odd". Any other index
                        // leaves m_PageFilterType at whatever Convert_Process sets it to by
                        // default.
                        if (cbx_PageFilter.SelectedIndex == 0)
                        {
                            convert_.m_PageFilterType = "All";
                        }
                        if (cbx_PageFilter.SelectedIndex == 1)
                        {
                            convert_.m_PageFilterType = "Even";
                        }
                        if (cbx_PageFilter.SelectedIndex == 2)
                        {
                            convert_.m_PageFilterType = "Odd";
                        }
                        convert_.m_DestinationType = funToReturnSaveType();
                        convert_.m_DestinationPath = tx_DesPath.Text;
                        convert_.ShowDialog();
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show(this, "Please select destination path to save data.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(this, ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Lets the user choose the destination folder with the Win32 folder picker, one folder
        /// only. If the dialog is cancelled, the path already in tx_DesPath is kept.
        /// </summary>
        private void b_Browse_Click(object sender, RoutedEventArgs e)
        {
            OpenFolderDialog openFolderDialog1 = new OpenFolderDialog();
            openFolderDialog1.Multiselect = false;
            if (openFolderDialog1.ShowDialog() == true)
            {
                tx_DesPath.Text = openFolderDialog1.FolderName;
            }
        }

        /// <summary>
        /// Runs the same checks and builds Convert_Process the same way as button_Convert_Click,
        /// step for step. A change to one handler therefore needs the same change in the other for
        /// both buttons to behave alike. The difference is in exception handling: an exception here
        /// is caught and no message is shown.
        /// </summary>
        private void b_Con_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same license gate as the other convert handler. With either flag set, the
                // purchase prompt replaces the conversion.
                if (CForLaunchUp.m_bExpiredVersion || CForLaunchUp.m_bFreeVersion)
                {
                    MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(this, "Please buy product license and activate to continue." + "\n" +
                    "Do you want to buy?", CForLaunchUp.m_AppNameView, System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (messageBoxResult == MessageBoxResult.Yes)
                    {
                        try
                        {
                            Process.Start(new ProcessStartInfo("https://free.converter.example/document-converter/#Upgrade") { UseShellExecute = true });
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
                else if (tx_DesPath.Text != null && tx_DesPath.Text != "")
                {
                    if (cbx_PageFilter.SelectedIndex == 3 || cbx_PageFilter.SelectedIndex == 4)
                    {
                        if (tx_pf.Text == null)
                        {
                            System.Windows.MessageBox.Show(this, "Please enter page filter criteria.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                    }

                    if (cbx_PageFilter.SelectedIndex == 3 || cbx_PageFilter.SelectedIndex == 4)
                    {
                        // The validator shows its own message on failure, so a false result simply
                        // ends the click.
                        if (funToValidatePageFilter(tx_pf.Text))
                        {
                            Convert_Process convert_ = new Convert_Process();
                            convert_.Owner = this;
                            // The format, folder and filter text are copied into the dialog before
                            // ShowDialog, because they are not passed after it opens.
                            convert_.m_DestinationType = funToReturnSaveType();
                            convert_.m_DestinationPath = tx_DesPath.Text;
                            convert_.m_PageFilter = tx_pf.Text;
                            if (cbx_PageFilter.SelectedIndex == 3)
                            {
                                convert_.m_PageFilterType = "Range";
                            }
                            if (cbx_PageFilter.SelectedIndex == 4)
                            {
                                convert_.m_PageFilterType = "Number";
                            }
                            convert_.ShowDialog();
                        }
                    }
                    else
                    {
                        // The All, Even and Odd modes pass only the filter type, along with the
                        // format and folder.
                        Convert_Process convert_ = new Convert_Process();
                        convert_.Owner = this;
                        if (cbx_PageFilter.SelectedIndex == 0)
                        {
                            convert_.m_PageFilterType = "All";
                        }
                        if (cbx_PageFilter.SelectedIndex == 1)
                        {
                            convert_.m_PageFilterType = "Even";
                        }
                        if (cbx_PageFilter.SelectedIndex == 2)
                        {
                            convert_.m_PageFilterType = "Odd";
                        }
                        // The format and folder are set after the filter type, but all three are
                        // in place before the modal dialog opens.
                        convert_.m_DestinationType = funToReturnSaveType();
                        convert_.m_DestinationPath = tx_DesPath.Text;
                        convert_.ShowDialog();
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show(this, "Please select destination path to save data.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
