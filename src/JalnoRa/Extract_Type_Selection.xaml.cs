/*
 * Drives a WPF dialog that collects extraction settings (output format, a save-type choice,
 * destination folder, page filter and two option flags) and hands them to an Extract_Process
 * window. The page-filter combo box shows or hides the filter text box and its two labels. The
 * Convert click checks the destination and any range or number filter text, then copies the
 * settings into a new Extract_Process and shows it modally. Window_Loaded styles the dialog from
 * the shared CForLaunchUp.m_Theme value, and CForLaunchUp.m_AppNameView supplies the window title
 * and every message box caption.
 */
using Kernel_Document_Converter;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace JalnoRa
{
    /// <summary>
    /// Interaction logic for Extract_Type_Selection.xaml
    /// </summary>
    public partial class Extract_Type_Selection : Window
    {
        #region Global Declaration

        SolidColorBrush m_TempBrush = Brushes.Black;

        #endregion

        public Extract_Type_Selection()
        {
            InitializeComponent();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        #region For Page Filter

        /// <summary>
        /// Shows the filter text box only for the two modes that take typed input: index 3 shows it
        /// with the range label, index 4 with the number label, and every other index hides all
        /// three. Hiding does not clear the box, so text typed in range mode is still there, and is
        /// validated, if the user switches to number mode.
        /// </summary>
        private void cbx_PageFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbx_PageFilter.SelectedIndex == 3)
            {
                this.tx_pf.Visibility = System.Windows.Visibility.Visible;
                this.l_range.Visibility = System.Windows.Visibility.Visible;
                this.l_number.Visibility = System.Windows.Visibility.Hidden;
            }
            else if (cbx_PageFilter.SelectedIndex == 4)
            {
                this.tx_pf.Visibility = System.Windows.Visibility.Visible;
                this.l_range.Visibility = System.Windows.Visibility.Hidden;
                this.l_number.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // The null guards let this branch run while named elements may not yet be
                // assigned, for example if the event fires during InitializeComponent as the XAML
                // sets an initial selection.
                if (tx_pf != null) { tx_pf.Visibility = System.Windows.Visibility.Hidden; }
                if (l_range != null) { l_range.Visibility = System.Windows.Visibility.Hidden; }
                if (l_number != null) { l_number.Visibility = System.Windows.Visibility.Hidden; }
            }
        }

        #endregion

        #region For Convert Button - Start

        /// <summary>
        /// While the pointer is over Convert, adds a gray shadow at half opacity, offset 5 units
        /// toward 320 degrees with a blur radius of 10. btn_Convert_MouseLeave removes it by
        /// clearing Effect.
        /// </summary>
        private void btn_Convert_MouseEnter(object sender, MouseEventArgs e)
        {
            DropShadowEffect myDropShadowEffect = new DropShadowEffect();
            myDropShadowEffect.Color = Colors.Gray;
            myDropShadowEffect.Opacity = 0.5;
            myDropShadowEffect.Direction = 320;
            myDropShadowEffect.BlurRadius = 10;
            myDropShadowEffect.ShadowDepth = 5;
            this.btn_Convert.Effect = myDropShadowEffect;
        }

        #region For Return SaveType

        /// <summary>
        /// Maps the format radio buttons to the string passed as Extract_Process.m_DestinationType,
        /// checking CSV, then XLSX, then XLS. TEXT is returned for anything else, including when no
        /// radio button is checked at all.
        /// </summary>
        public string funToReturnSaveType()
        {
            string str = "";

            if (r_CSV.IsChecked == true) { str = "CSV"; }
            else if (r_XLSX.IsChecked == true) { str = "XLSX"; }
            else if (r_XLS.IsChecked == true) { str = "XLS"; }
            else { str = "TEXT"; }

            return str;
        }

        #endregion

        private void btn_Convert_MouseLeave(object sender, MouseEventArgs e)
        {
            this.btn_Convert.Effect = null;
        }

        #region Clicked Event For btn_Convert

        /// <summary>
        /// A missing destination stops the click with a message. Range and number filters must pass
        /// funToValidatePageFilter, which shows its own message on failure, so a false result
        /// simply ends the click here. Both branches build an Extract_Process owned by this window,
        /// copy the format, save type, path, filter type and both check boxes into its fields, and
        /// block on ShowDialog until it closes. Any exception in this method is caught and
        /// discarded without a message.
        /// </summary>
        private void btn_Convert_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region Validation

                // A null or empty path ends the click before any filter is looked at, so filter
                // errors are only reported once a destination has been chosen.
                if (tx_DesPath.Text == null || !(tx_DesPath.Text != ""))
                {
                    MessageBox.Show(this, "Please select destination path to save data.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
                if (tx_DesPath.Text != null && tx_DesPath.Text != "")
                {
                    if (cbx_PageFilter.SelectedIndex == 3 || cbx_PageFilter.SelectedIndex == 4)
                    {
                        if (tx_pf.Text == null) { MessageBox.Show(this, "Please enter page filter criteria.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information); return; }
                    }
                    if (cbx_PageFilter.SelectedIndex == 3 || cbx_PageFilter.SelectedIndex == 4)
                    {
                        // Only the two typed modes reach the validator; All, Even and Odd carry no
                        // filter text.
                        if (funToValidatePageFilter(tx_pf.Text))
                        {
                            Extract_Process obj = new Extract_Process();
                            obj.Owner = this;
                            obj.m_DestinationType = funToReturnSaveType();
                            // Index 0 of c_SaveType is sent as "UN" and every other index as "AS".
                            if (c_SaveType.SelectedIndex == 0) { obj.m_DestinationTypeUni = "UN"; }
                            else { obj.m_DestinationTypeUni = "AS"; }
                            obj.m_DestinationPath = tx_DesPath.Text;
                            // The raw text is passed unchanged, for example "1-5,8-10", and
                            // m_PageFilterType tells which of the two syntaxes it uses.
                            obj.m_PageFilter = tx_pf.Text;
                            if (cbx_PageFilter.SelectedIndex == 3) { obj.m_PageFilterType = "Range"; }
                            if (cbx_PageFilter.SelectedIndex == 4) { obj.m_PageFilterType = "Number"; }
                            if (chk_FollowHierarchy.IsChecked == true) { obj.m_FollowHierarchy = true; }
                            else { obj.m_FollowHierarchy = false; }
                            if (chk_HtmlToPdf2nd.IsChecked == true) { obj.m_HtmlToPdf2nd = true; }
                            else { obj.m_HtmlToPdf2nd = false; }
                            obj.ShowDialog();
                        }
                    }
                    else
                    {
                        Extract_Process obj = new Extract_Process();
                        obj.Owner = this;
                        // Indexes 0, 1 and 2 map to All, Even and Odd, and m_PageFilter is not set
                        // in this branch. With no item selected (index -1) the else branch is
                        // still taken but no filter type is assigned.
                        if (cbx_PageFilter.SelectedIndex == 0) { obj.m_PageFilterType = "All"; }
                        if (cbx_PageFilter.SelectedIndex == 1) { obj.m_PageFilterType = "Even"; }
                        if (cbx_PageFilter.SelectedIndex == 2) { obj.m_PageFilterType = "Odd"; }
                        obj.m_DestinationType = funToReturnSaveType();
                        if (c_SaveType.SelectedIndex == 0) { obj.m_DestinationTypeUni = "UN"; }
                        else { obj.m_DestinationTypeUni = "AS"; }
                        obj.m_DestinationPath = tx_DesPath.Text;
                        if (chk_FollowHierarchy.IsChecked == true) { obj.m_FollowHierarchy = true; }
                        else { obj.m_FollowHierarchy = false; }
                        if (chk_HtmlToPdf2nd.IsChecked == true) { obj.m_HtmlToPdf2nd = true; }
                        else { obj.m_HtmlToPdf2nd = false; }

                        obj.ShowDialog();
                    }
                }

                #endregion
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Page Filter

        /// <summary>
        /// Checks the text against the mode currently selected in cbx_PageFilter, not a mode passed
        /// in, and shows a message box before every false return. Any selection other than 3 or 4
        /// returns true without reading str.
        /// </summary>
        public bool funToValidatePageFilter(string str)
        {
            bool bol = true;
            try
            {
                if (cbx_PageFilter.SelectedIndex == 3)
                {
                    // Range mode: the whole text may hold only digits, commas and hyphens, and
                    // each comma-separated piece must be one From-To pair of positive numbers with
                    // From not above To. For example "1-5,8-10" passes, "5-2" fails the order
                    // check, "0-3" fails the zero check and "3" fails the hyphen count.
                    string sPattern = "^[0-9,-]+$";
                    if (!System.Text.RegularExpressions.Regex.IsMatch(str, sPattern))
                    {
                        MessageBox.Show(this, "Please enter valid page filter.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information); return false;
                    }
                    else
                    {
                        foreach (string re in str.Split(','))
                        {
                            string sPattern1 = "^[0-9-]+$";
                            if (!System.Text.RegularExpressions.Regex.IsMatch(re, sPattern1))
                            {
                                MessageBox.Show(this, "Please enter valid page filter.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information); return false;
                            }

                            // Exactly one hyphen per piece rejects "3" and "1-2-3". Pieces with an
                            // empty side, such as "5-" or "-5", pass this count, but int.Parse on
                            // the empty part then throws into the catch below.
                            char toFind = '-';
                            if (re.Count(c => c == toFind) != 1)
                            {
                                MessageBox.Show(this, "Please enter valid page filter.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information); return false;
                            }
                            string[] spi = re.Split("-");
                            if (spi.Length != 2) { MessageBox.Show(this, "Please enter valid page filter.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information); return false; }
                            int iFrom = int.Parse(spi[0]);
                            int iTo = int.Parse(spi[1]);
                            // Pages count from 1, so a zero on either side is rejected.
                            if (iTo == 0 || iFrom == 0) { MessageBox.Show(this, "Please enter valid page filter.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information); return false; }
                            if (iTo < iFrom)
                            {
                                MessageBox.Show(this, "\"From\" range can't be greater than \"To\" range..", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information); return false;
                            }
                        }
                    }
                }
                else if (cbx_PageFilter.SelectedIndex == 4)
                {
                    // Number mode: digits and commas only, with each piece a page of at least 1.
                    // "2,4,9" passes; "2,0" sets isLess and fails; "2,,4" passes the pattern but
                    // leaves an empty piece whose int.Parse throws into the catch.
                    string sPattern = "^[0-9,]+$";
                    if (!System.Text.RegularExpressions.Regex.IsMatch(str, sPattern))
                    {
                        MessageBox.Show(this, "Please enter valid page filter.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information); return false;
                    }
                    else
                    {
                        string[] sp = str.Split(',');
                        // isLess gathers the result over every piece, so a single message is shown
                        // however many pieces are below 1.
                        var isLess = false;
                        foreach (var sp1 in sp)
                        {
                            if (int.Parse(sp1) < 1)
                            {
                                isLess = true;
                            }
                        }
                        if (isLess == true)
                        {
                            MessageBox.Show(this, "Please enter valid page filter.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information); return false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Reached when int.Parse throws, either on an empty piece or on a number beyond
                // the int range such as "99999999999". The message text is fixed and does not
                // quote the offending input.
                MessageBox.Show(this, "The input string '' was not in a correct format", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information); return false;
            }
            return bol;
        }

        #endregion

        /// <summary>
        /// Lets the user pick a single folder. The choice replaces tx_DesPath only when the dialog
        /// returns true, so cancelling keeps the previous path. Exceptions from the dialog are
        /// caught and ignored.
        /// </summary>
        private void btn_Destination_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFolderDialog openFile = new OpenFolderDialog();
                openFile.Multiselect = false;
                bool? boolResult = openFile.ShowDialog();
                if (boolResult == true)
                {
                    tx_DesPath.Text = openFile.FolderName;
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        /// <summary>
        /// Sets the title first so it survives a theming failure, then styles the accent label, the
        /// range and number labels, and both buttons from CForLaunchUp.m_Theme. The comparison is
        /// exact and case-sensitive: Orange, Dark, Fuchsia and Green each get their own colors and
        /// Convert template, while any other value, including null, gets the last branch.
        /// FindResource throws if a template key is missing, and the catch then leaves that
        /// branch's remaining Destination-button settings unapplied.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Title = CForLaunchUp.m_AppNameView;

                if (CForLaunchUp.m_Theme == "Orange")
                {
                    this.label_Change.Background = new SolidColorBrush(Color.FromRgb(249, 182, 131));
                    this.l_number.Foreground = new SolidColorBrush(Color.FromRgb(249, 182, 131));
                    this.l_range.Foreground = new SolidColorBrush(Color.FromRgb(249, 182, 131));
                    this.btn_Convert.Foreground = new SolidColorBrush(Color.FromRgb(137, 77, 21));
                    this.btn_Convert.Template = ((ControlTemplate)this.FindResource("TmplateOrange"));
                    this.btn_Destination.Background = new SolidColorBrush(Color.FromRgb(255, 244, 237));
                    this.btn_Destination.Foreground = new SolidColorBrush(Color.FromRgb(137, 77, 21));
                    this.btn_Destination.BorderBrush = new SolidColorBrush(Color.FromRgb(249, 182, 131));
                }
                else if (CForLaunchUp.m_Theme == "Dark")
                {
                    this.label_Change.Background = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                    this.l_number.Foreground = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                    this.l_range.Foreground = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                    this.btn_Convert.Foreground = Brushes.White;
                    this.btn_Convert.Template = ((ControlTemplate)this.FindResource("TmplateDark"));
                    this.btn_Destination.Background = new SolidColorBrush(Color.FromRgb(240, 240, 240));
                    this.btn_Destination.Foreground = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                    this.btn_Destination.BorderBrush = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                }
                else if (CForLaunchUp.m_Theme == "Fuchsia")
                {
                    this.label_Change.Background = new SolidColorBrush(Color.FromRgb(241, 176, 235));
                    this.l_number.Foreground = new SolidColorBrush(Color.FromRgb(241, 176, 235));
                    this.l_range.Foreground = new SolidColorBrush(Color.FromRgb(241, 176, 235));
                    this.btn_Convert.Foreground = new SolidColorBrush(Color.FromRgb(127, 74, 126));
                    this.btn_Convert.Template = ((ControlTemplate)this.FindResource("TmplateFuchsia"));
                    this.btn_Destination.Background = new SolidColorBrush(Color.FromRgb(251, 240, 249));
                    this.btn_Destination.Foreground = new SolidColorBrush(Color.FromRgb(127, 74, 126));
                    this.btn_Destination.BorderBrush = new SolidColorBrush(Color.FromRgb(241, 176, 235));
                }
                else if (CForLaunchUp.m_Theme == "Green")
                {
                    this.label_Change.Background = new SolidColorBrush(Color.FromRgb(165, 212, 141));
                    this.l_number.Foreground = new SolidColorBrush(Color.FromRgb(165, 212, 141));
                    this.l_range.Foreground = new SolidColorBrush(Color.FromRgb(165, 212, 141));
                    this.btn_Convert.Foreground = new SolidColorBrush(Color.FromRgb(64, 105, 45));
                    this.btn_Convert.Template = ((ControlTemplate)this.FindResource("TmplateGreen"));
                    this.btn_Destination.Background = new SolidColorBrush(Color.FromRgb(238, 250, 231));
                    this.btn_Destination.Foreground = new SolidColorBrush(Color.FromRgb(64, 105, 45));
                    this.btn_Destination.BorderBrush = new SolidColorBrush(Color.FromRgb(165, 212, 141));
                }
                else
                {
                    this.label_Change.Background = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                    this.l_number.Foreground = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                    this.l_range.Foreground = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                    this.btn_Convert.Foreground = Brushes.White;
                    this.btn_Convert.Template = ((ControlTemplate)this.FindResource("TmplateDefault"));
                    this.btn_Destination.Background = new SolidColorBrush(Color.FromRgb(240, 247, 255));
                    this.btn_Destination.Foreground = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                    this.btn_Destination.BorderBrush = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
