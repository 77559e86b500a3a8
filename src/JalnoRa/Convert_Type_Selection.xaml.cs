/*
 * Runs a WPF window where the user picks one of eight target format categories, a format within
 * that category, a destination folder and a page filter, then passes those choices to a
 * Convert_Process window. Each category radio button's Checked handler enables only its own combo
 * box and outlines its own border with m_TempBrush while greying the others. On Convert,
 * btn_Convert_Click checks the destination path, validates range or number filters through
 * funToValidatePageFilter, turns the checked radio and combo index into a format string with
 * funToReturnSaveType, and opens Convert_Process modally with those values. Window_Loaded sets the
 * title and applies accent colours and a button template chosen by the statically imported
 * m_Theme; the hover handlers add and remove a drop shadow on the Convert button.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using static Kernel_Document_Converter.CForLaunchUp;

namespace JalnoRa
{
    /// <summary>
    /// Interaction logic for Convert_Type_Selection.xaml
    /// </summary>
    public partial class Convert_Type_Selection : Window
    {
        /// <summary>
        /// Stroke for the border around the currently checked category; every category handler
        /// gives this brush to its own border and LightGray to the other seven, so only one border
        /// stands out.
        /// </summary>
        SolidColorBrush m_TempBrush = Brushes.Black;
        public Convert_Type_Selection()
        {
            // Named elements are assigned while this call parses the XAML, in declaration order,
            // so events raised during it can reach handlers before later elements exist.
            InitializeComponent();
        }
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
        /// <summary>
        /// Shows the page-filter text box only for the two filter modes that need typed input.
        /// Index 3 is the range mode and index 4 is the number-list mode, matching the "Range" and
        /// "Number" values btn_Convert_Click passes on. Each mode shows its own hint label, so
        /// exactly one of l_range and l_number is visible next to tx_pf.
        /// </summary>
        private void cbx_PageFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbx_PageFilter.SelectedIndex == 3)
            {
                tx_pf.Visibility = Visibility.Visible;
                l_range.Visibility = Visibility.Visible;
                l_number.Visibility = Visibility.Collapsed;
            }
            else if (cbx_PageFilter.SelectedIndex == 4)
            {
                tx_pf.Visibility = Visibility.Visible;
                l_range.Visibility = Visibility.Collapsed;
                l_number.Visibility = Visibility.Visible;
            }
            else
            {
                // In the All/Even/Odd branch each control is null-checked, so this branch can run
                // while the XAML is still loading and these elements are not yet assigned.
                if (tx_pf != null)
                {
                    tx_pf.Visibility = Visibility.Collapsed;
                }
                if (l_range != null)
                {
                    l_range.Visibility = Visibility.Collapsed;
                }
                if (l_number != null)
                {
                    l_number.Visibility = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Gives the Convert button a drop shadow while the pointer is over it; a new effect object
        /// is built on each entry and MouseLeave drops it again.
        /// </summary>
        private void btn_Convert_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            DropShadowEffect myDropShadowEffect = new DropShadowEffect();
            myDropShadowEffect.Color = Colors.Gray;
            myDropShadowEffect.Opacity = 0.5;
            // Direction is in degrees counter-clockwise from the right, so 320 together with
            // ShadowDepth 5 puts the shadow slightly below and to the right of the button.
            myDropShadowEffect.Direction = 320;
            myDropShadowEffect.BlurRadius = 10;
            myDropShadowEffect.ShadowDepth = 5;
            btn_Convert.Effect = myDropShadowEffect;
        }
        /// <summary>
        /// Clearing Effect removes the hover shadow, returning the button to its look before
        /// MouseEnter.
        /// </summary>
        private void btn_Convert_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            btn_Convert.Effect = null;
        }
        /// <summary>
        /// Selecting the Document category makes c_Document the only enabled format picker, so
        /// funToReturnSaveType reads a meaningful index from it (DOCX, DOC, ODT, RTF, or TXT as the
        /// fallback).
        /// </summary>
        private void r_Document_Checked(object sender, RoutedEventArgs e)
        {
            c_Document.IsEnabled = true;
            // Each other combo is null-guarded so the handler can run during loading, for example
            // when a radio is checked in XAML before the later combo boxes are assigned.
            if (c_Spreadsheet != null)
            {
                if (c_Spreadsheet.IsEnabled == true)
                {
                    c_Spreadsheet.IsEnabled = false;
                }
            }
            if (c_Microsoft != null)
            {
                if (c_Microsoft.IsEnabled == true)
                {
                    c_Microsoft.IsEnabled = false;
                }
            }
            if (c_Image != null)
            {
                if (c_Image.IsEnabled == true)
                {
                    c_Image.IsEnabled = false;
                }
            }
            if (c_Ebook != null)
            {
                if (c_Ebook.IsEnabled == true)
                {
                    c_Ebook.IsEnabled = false;
                }
            }
            if (c_Presentation != null)
            {
                if (c_Presentation.IsEnabled == true)
                {
                    c_Presentation.IsEnabled = false;
                }
            }
            if (c_Web != null)
            {
                if (c_Web.IsEnabled == true)
                {
                    c_Web.IsEnabled = false;
                }
            }
            if (c_Adobe != null)
            {
                if (c_Adobe.IsEnabled == true)
                {
                    c_Adobe.IsEnabled = false;
                }
            }
            // Highlighting follows the radio, not the combo: the Document border gets m_TempBrush
            // and all seven others go LightGray, whatever their previous state.
            b_Document.Stroke = m_TempBrush;
            b_Spreadsheet.Stroke = Brushes.LightGray;
            b_Microsoft.Stroke = Brushes.LightGray;
            b_Image.Stroke = Brushes.LightGray;
            b_Ebook.Stroke = Brushes.LightGray;
            b_Presentation.Stroke = Brushes.LightGray;
            b_Web.Stroke = Brushes.LightGray;
            b_Adobe.Stroke = Brushes.LightGray;
        }
        /// <summary>
        /// Same pattern for Spreadsheet: only c_Spreadsheet stays enabled, feeding the XLSX, XLS,
        /// ODS or CSV choice in funToReturnSaveType.
        /// </summary>
        private void r_Spreadsheet_Checked(object sender, RoutedEventArgs e)
        {
            c_Spreadsheet.IsEnabled = true;
            if (c_Document != null)
            {
                if (c_Document.IsEnabled == true)
                {
                    c_Document.IsEnabled = false;
                }
            }
            if (c_Microsoft != null)
            {
                if (c_Microsoft.IsEnabled == true)
                {
                    c_Microsoft.IsEnabled = false;
                }
            }
            if (c_Image != null)
            {
                if (c_Image.IsEnabled == true)
                {
                    c_Image.IsEnabled = false;
                }
            }
            if (c_Ebook != null)
            {
                if (c_Ebook.IsEnabled == true)
                {
                    c_Ebook.IsEnabled = false;
                }
            }
            if (c_Presentation != null)
            {
                if (c_Presentation.IsEnabled == true)
                {
                    c_Presentation.IsEnabled = false;
                }
            }
            if (c_Web != null)
            {
                if (c_Web.IsEnabled == true)
                {
                    c_Web.IsEnabled = false;
                }
            }
            if (c_Adobe != null)
            {
                if (c_Adobe.IsEnabled == true)
                {
                    c_Adobe.IsEnabled = false;
                }
            }
            // Only b_Spreadsheet receives the highlight brush; every other category border is
            // reset to LightGray.
            b_Document.Stroke = Brushes.LightGray;
            b_Spreadsheet.Stroke = m_TempBrush;
            b_Microsoft.Stroke = Brushes.LightGray;
            b_Image.Stroke = Brushes.LightGray;
            b_Ebook.Stroke = Brushes.LightGray;
            b_Presentation.Stroke = Brushes.LightGray;
            b_Web.Stroke = Brushes.LightGray;
            b_Adobe.Stroke = Brushes.LightGray;
        }
        /// <summary>
        /// Same pattern for the category whose combo funToReturnSaveType maps to XPS at index 0 and
        /// OXPS otherwise; c_Microsoft becomes the only enabled picker.
        /// </summary>
        private void r_Microsoft_Checked(object sender, RoutedEventArgs e)
        {
            c_Microsoft.IsEnabled = true;
            if (c_Spreadsheet != null)
            {
                if (c_Spreadsheet.IsEnabled == true)
                {
                    c_Spreadsheet.IsEnabled = false;
                }
            }
            if (c_Document != null)
            {
                if (c_Document.IsEnabled == true)
                {
                    c_Document.IsEnabled = false;
                }
            }
            if (c_Image != null)
            {
                if (c_Image.IsEnabled == true)
                {
                    c_Image.IsEnabled = false;
                }
            }
            if (c_Ebook != null)
            {
                if (c_Ebook.IsEnabled == true)
                {
                    c_Ebook.IsEnabled = false;
                }
            }
            if (c_Presentation != null)
            {
                if (c_Presentation.IsEnabled == true)
                {
                    c_Presentation.IsEnabled = false;
                }
            }
            if (c_Web != null)
            {
                if (c_Web.IsEnabled == true)
                {
                    c_Web.IsEnabled = false;
                }
            }
            if (c_Adobe != null)
            {
                if (c_Adobe.IsEnabled == true)
                {
                    c_Adobe.IsEnabled = false;
                }
            }
            b_Document.Stroke = Brushes.LightGray;
            b_Spreadsheet.Stroke = Brushes.LightGray;
            // The highlight moves to b_Microsoft and the remaining seven borders are greyed.
            b_Microsoft.Stroke = m_TempBrush;
            b_Image.Stroke = Brushes.LightGray;
            b_Ebook.Stroke = Brushes.LightGray;
            b_Presentation.Stroke = Brushes.LightGray;
            b_Web.Stroke = Brushes.LightGray;
            b_Adobe.Stroke = Brushes.LightGray;
        }
        /// <summary>
        /// Enables c_Adobe alone; funToReturnSaveType gives "PDF" only for index 0 of this combo
        /// and an empty string for any other index.
        /// </summary>
        private void r_Adobe_Checked(object sender, RoutedEventArgs e)
        {
            c_Adobe.IsEnabled = true;
            if (c_Spreadsheet != null)
            {
                if (c_Spreadsheet.IsEnabled == true)
                {
                    c_Spreadsheet.IsEnabled = false;
                }
            }
            if (c_Microsoft != null)
            {
                if (c_Microsoft.IsEnabled == true)
                {
                    c_Microsoft.IsEnabled = false;
                }
            }
            if (c_Image != null)
            {
                if (c_Image.IsEnabled == true)
                {
                    c_Image.IsEnabled = false;
                }
            }
            if (c_Ebook != null)
            {
                if (c_Ebook.IsEnabled == true)
                {
                    c_Ebook.IsEnabled = false;
                }
            }
            if (c_Presentation != null)
            {
                if (c_Presentation.IsEnabled == true)
                {
                    c_Presentation.IsEnabled = false;
                }
            }
            if (c_Web != null)
            {
                if (c_Web.IsEnabled == true)
                {
                    c_Web.IsEnabled = false;
                }
            }
            if (c_Document != null)
            {
                if (c_Document.IsEnabled == true)
                {
                    c_Document.IsEnabled = false;
                }
            }
            b_Document.Stroke = Brushes.LightGray;
            b_Spreadsheet.Stroke = Brushes.LightGray;
            b_Microsoft.Stroke = Brushes.LightGray;
            b_Image.Stroke = Brushes.LightGray;
            b_Ebook.Stroke = Brushes.LightGray;
            b_Presentation.Stroke = Brushes.LightGray;
            b_Web.Stroke = Brushes.LightGray;
            // b_Adobe takes m_TempBrush while the others are set to LightGray.
            b_Adobe.Stroke = m_TempBrush;
        }
        /// <summary>
        /// Enables c_Presentation alone; its index 0 maps to PPTX and any other index, including
        /// -1, maps to PPT.
        /// </summary>
        private void r_Presentation_Checked(object sender, RoutedEventArgs e)
        {
            c_Presentation.IsEnabled = true;
            if (c_Spreadsheet != null)
            {
                if (c_Spreadsheet.IsEnabled == true)
                {
                    c_Spreadsheet.IsEnabled = false;
                }
            }
            if (c_Microsoft != null)
            {
                if (c_Microsoft.IsEnabled == true)
                {
                    c_Microsoft.IsEnabled = false;
                }
            }
            if (c_Image != null)
            {
                if (c_Image.IsEnabled == true)
                {
                    c_Image.IsEnabled = false;
                }
            }
            if (c_Ebook != null)
            {
                if (c_Ebook.IsEnabled == true)
                {
                    c_Ebook.IsEnabled = false;
                }
            }
            if (c_Document != null)
            {
                if (c_Document.IsEnabled == true)
                {
                    c_Document.IsEnabled = false;
                }
            }
            if (c_Web != null)
            {
                if (c_Web.IsEnabled == true)
                {
                    c_Web.IsEnabled = false;
                }
            }
            if (c_Adobe != null)
            {
                if (c_Adobe.IsEnabled == true)
                {
                    c_Adobe.IsEnabled = false;
                }
            }
            b_Document.Stroke = Brushes.LightGray;
            b_Spreadsheet.Stroke = Brushes.LightGray;
            b_Microsoft.Stroke = Brushes.LightGray;
            b_Image.Stroke = Brushes.LightGray;
            b_Ebook.Stroke = Brushes.LightGray;
            // The Presentation border is the one highlighted after this handler runs.
            b_Presentation.Stroke = m_TempBrush;
            b_Web.Stroke = Brushes.LightGray;
            b_Adobe.Stroke = Brushes.LightGray;
        }
        /// <summary>
        /// Enables c_Web alone; its index 0 maps to HTML and anything else to MHTML.
        /// </summary>
        private void r_Web_Checked(object sender, RoutedEventArgs e)
        {
            c_Web.IsEnabled = true;
            if (c_Spreadsheet != null)
            {
                if (c_Spreadsheet.IsEnabled == true)
                {
                    c_Spreadsheet.IsEnabled = false;
                }
            }
            if (c_Microsoft != null)
            {
                if (c_Microsoft.IsEnabled == true)
                {
                    c_Microsoft.IsEnabled = false;
                }
            }
            if (c_Image != null)
            {
                if (c_Image.IsEnabled == true)
                {
                    c_Image.IsEnabled = false;
                }
            }
            if (c_Ebook != null)
            {
                if (c_Ebook.IsEnabled == true)
                {
                    c_Ebook.IsEnabled = false;
                }
            }
            if (c_Presentation != null)
            {
                if (c_Presentation.IsEnabled == true)
                {
                    c_Presentation.IsEnabled = false;
                }
            }
            if (c_Document != null)
            {
                if (c_Document.IsEnabled == true)
                {
                    c_Document.IsEnabled = false;
                }
            }
            if (c_Adobe != null)
            {
                if (c_Adobe.IsEnabled == true)
                {
                    c_Adobe.IsEnabled = false;
                }
            }
            b_Document.Stroke = Brushes.LightGray;
            b_Spreadsheet.Stroke = Brushes.LightGray;
            b_Microsoft.Stroke = Brushes.LightGray;
            b_Image.Stroke = Brushes.LightGray;
            b_Ebook.Stroke = Brushes.LightGray;
            b_Presentation.Stroke = Brushes.LightGray;
            // b_Web is highlighted and all other category borders are greyed.
            b_Web.Stroke = m_TempBrush;
            b_Adobe.Stroke = Brushes.LightGray;
        }
        /// <summary>
        /// Enables c_Ebook alone; only its index 0 yields a format string ("EPUB") in
        /// funToReturnSaveType.
        /// </summary>
        private void r_Ebook_Checked(object sender, RoutedEventArgs e)
        {
            c_Ebook.IsEnabled = true;
            if (c_Spreadsheet != null)
            {
                if (c_Spreadsheet.IsEnabled == true)
                {
                    c_Spreadsheet.IsEnabled = false;
                }
            }
            if (c_Microsoft != null)
            {
                if (c_Microsoft.IsEnabled == true)
                {
                    c_Microsoft.IsEnabled = false;
                }
            }
            if (c_Image != null)
            {
                if (c_Image.IsEnabled == true)
                {
                    c_Image.IsEnabled = false;
                }
            }
            if (c_Document != null)
            {
                if (c_Document.IsEnabled == true)
                {
                    c_Document.IsEnabled = false;
                }
            }
            if (c_Presentation != null)
            {
                if (c_Presentation.IsEnabled == true)
                {
                    c_Presentation.IsEnabled = false;
                }
            }
            if (c_Web != null)
            {
                if (c_Web.IsEnabled == true)
                {
                    c_Web.IsEnabled = false;
                }
            }
            if (c_Adobe != null)
            {
                if (c_Adobe.IsEnabled == true)
                {
                    c_Adobe.IsEnabled = false;
                }
            }
            b_Document.Stroke = Brushes.LightGray;
            b_Spreadsheet.Stroke = Brushes.LightGray;
            b_Microsoft.Stroke = Brushes.LightGray;
            b_Image.Stroke = Brushes.LightGray;
            // b_Ebook gets m_TempBrush, the rest LightGray.
            b_Ebook.Stroke = m_TempBrush;
            b_Presentation.Stroke = Brushes.LightGray;
            b_Web.Stroke = Brushes.LightGray;
            b_Adobe.Stroke = Brushes.LightGray;
        }
        /// <summary>
        /// Enables c_Image alone; its eight positions map to JPEG, BMP, EMF, TIFF, PNG, GIF, SVG,
        /// and JPG as the fallback for any other index.
        /// </summary>
        private void r_Image_Checked(object sender, RoutedEventArgs e)
        {
            c_Image.IsEnabled = true;

            if (c_Spreadsheet != null)
            {
                if (c_Spreadsheet.IsEnabled == true)
                {
                    c_Spreadsheet.IsEnabled = false;
                }
            }
            if (c_Microsoft != null)
            {
                if (c_Microsoft.IsEnabled == true)
                {
                    c_Microsoft.IsEnabled = false;
                }
            }
            if (c_Document != null)
            {
                if (c_Document.IsEnabled == true)
                {
                    c_Document.IsEnabled = false;
                }
            }
            if (c_Ebook != null)
            {
                if (c_Ebook.IsEnabled == true)
                {
                    c_Ebook.IsEnabled = false;
                }
            }
            if (c_Presentation != null)
            {
                if (c_Presentation.IsEnabled == true)
                {
                    c_Presentation.IsEnabled = false;
                }
            }
            if (c_Web != null)
            {
                if (c_Web.IsEnabled == true)
                {
                    c_Web.IsEnabled = false;
                }
            }
            if (c_Adobe != null)
            {
                if (c_Adobe.IsEnabled == true)
                {
                    c_Adobe.IsEnabled = false;
                }
            }
            b_Document.Stroke = Brushes.LightGray;
            b_Spreadsheet.Stroke = Brushes.LightGray;
            b_Microsoft.Stroke = Brushes.LightGray;
            // Only the Image border is drawn with the highlight brush.
            b_Image.Stroke = m_TempBrush;
            b_Ebook.Stroke = Brushes.LightGray;
            b_Presentation.Stroke = Brushes.LightGray;
            b_Web.Stroke = Brushes.LightGray;
            b_Adobe.Stroke = Brushes.LightGray;
        }
        /// <summary>
        /// Collects the user's choices and opens the conversion window. The destination path must
        /// be non-empty first. For range or number filters the typed text must be present and must
        /// pass funToValidatePageFilter; that method shows its own message on failure, so a false
        /// result just ends the click. The chosen format, path, filter and two checkbox flags are
        /// copied onto a new Convert_Process, which is shown modally with this window as owner.
        /// </summary>
        private void btn_Convert_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only null or "" is rejected here; a path of spaces passes this check.
                if (tx_DesPath.Text == null || tx_DesPath.Text == "")
                {
                    MessageBox.Show(this, "Please select destination path to save data.", m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else
                {
                    if (tx_DesPath.Text != null && tx_DesPath.Text != "")
                    {
                        // Range and number modes need typed criteria, so an empty tx_pf stops here
                        // before validation would try to parse it.
                        if (cbx_PageFilter.SelectedIndex == 3 || cbx_PageFilter.SelectedIndex == 4)
                        {
                            if (string.IsNullOrEmpty(tx_pf.Text))
                            {
                                MessageBox.Show(this, "Please enter page filter criteria.", m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                                return;
                            }
                        }
                        if (cbx_PageFilter.SelectedIndex == 3 || cbx_PageFilter.SelectedIndex == 4)
                        {
                            // For example, with range mode selected and tx_pf "1-3,5-8",
                            // validation returns true and the conversion window opens; with "3-1"
                            // it returns false after its own message and nothing is opened.
                            if (funToValidatePageFilter(tx_pf.Text) == true)
                            {
                                Convert_Process cp = new Convert_Process();
                                cp.Owner = this;

                                // funToReturnSaveType can return an empty string, for instance
                                // when no category radio is checked, and that value is passed on
                                // unchanged.
                                cp.m_DestinationType = funToReturnSaveType();
                                cp.m_DestinationPath = tx_DesPath.Text;
                                // The raw filter text is handed over as typed, e.g. "1-3,5-8" or
                                // "2,4,7"; only the typed modes set m_PageFilter.
                                cp.m_PageFilter = tx_pf.Text;
                                if (cbx_PageFilter.SelectedIndex == 3)
                                {
                                    cp.m_PageFilterType = "Range";
                                }
                                if (cbx_PageFilter.SelectedIndex == 4)
                                {
                                    cp.m_PageFilterType = "Number";
                                }
                                // IsChecked is a nullable bool, so comparing with true turns both
                                // unchecked and indeterminate into false.
                                if (chk_FollowHierarchy.IsChecked == true)
                                {
                                    cp.m_FollowHierarchy = true;
                                }
                                else
                                {
                                    cp.m_FollowHierarchy = false;
                                }
                                if (chk_HtmlToPdf2nd.IsChecked == true)
                                {
                                    cp.m_HtmlToPdf2nd = true;
                                }
                                else
                                {
                                    cp.m_HtmlToPdf2nd = false;
                                }
                                // ShowDialog blocks this handler until the conversion window
                                // closes, and the Owner assignment keeps that window tied to this
                                // one.
                                cp.ShowDialog();
                            }
                        }
                        else
                        {
                            // Path for the modes that need no typed criteria; tx_pf is not read,
                            // so any leftover text from an earlier range or number entry is
                            // ignored.
                            Convert_Process cp = new Convert_Process();
                            cp.Owner = this;
                            // Index 0, 1 and 2 map to "All", "Even" and "Odd"; with no selection
                            // (index -1) none of these branches runs and m_PageFilterType is not
                            // assigned here.
                            if (cbx_PageFilter.SelectedIndex == 0)
                            {
                                cp.m_PageFilterType = "All";
                            }
                            if (cbx_PageFilter.SelectedIndex == 1)
                            {
                                cp.m_PageFilterType = "Even";
                            }
                            if (cbx_PageFilter.SelectedIndex == 2)
                            {
                                cp.m_PageFilterType = "Odd";
                            }
                            cp.m_DestinationType = funToReturnSaveType();
                            cp.m_DestinationPath = tx_DesPath.Text;
                            if (chk_FollowHierarchy.IsChecked == true)
                            {
                                cp.m_FollowHierarchy = true;
                            }
                            else
                            {
                                cp.m_FollowHierarchy = false;
                            }
                            if (chk_HtmlToPdf2nd.IsChecked == true)
                            {
                                cp.m_HtmlToPdf2nd = true;
                            }
                            else
                            {
                                cp.m_HtmlToPdf2nd = false;
                            }
                            cp.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception reaching this handler, including one propagating out of
                // ShowDialog, is shown as a warning box with its message instead of leaving the
                // handler unhandled.
                MessageBox.Show(this, ex.Message, m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        /// <summary>
        /// Maps the checked category radio and the selected index of its combo box to an upper-case
        /// format name. Radios are tested in a fixed order and the first checked one wins; since
        /// the category handlers keep one combo enabled at a time, normally just one radio is
        /// checked. Returns an empty string when no radio is checked or the checked category's
        /// combo has no matching index.
        /// </summary>
        public string funToReturnSaveType()
        {
            // Stays empty unless a branch below assigns it, which is what the caller receives when
            // nothing matches.
            string str = "";
            if (this.r_Document.IsChecked == true)
            {
                // Indexes 0 to 3 give DOCX, DOC, ODT and RTF; any other index, including -1 for no
                // selection, falls through to TXT.
                if (c_Document.SelectedIndex == 0)
                {
                    str = "DOCX";
                }
                else if (c_Document.SelectedIndex == 1)
                {
                    str = "DOC";
                }
                else if (c_Document.SelectedIndex == 2)
                {
                    str = "ODT";
                }
                else if (c_Document.SelectedIndex == 3)
                {
                    str = "RTF";
                }
                else
                {
                    str = "TXT";
                }
            }
            else if (this.r_Adobe.IsChecked == true)
            {
                // Only index 0 is mapped, so a different index leaves the result empty.
                if (c_Adobe.SelectedIndex == 0)
                {
                    str = "PDF";
                }
            }
            else if (this.r_Ebook.IsChecked == true)
            {
                // As with the Adobe group, only index 0 produces a value ("EPUB").
                if (c_Ebook.SelectedIndex == 0)
                {
                    str = "EPUB";
                }
            }
            else if (this.r_Image.IsChecked == true)
            {
                // Example: with r_Image checked and c_Image.SelectedIndex 4, this chain returns
                // "PNG"; an index of 7 or -1 reaches the final else and returns "JPG".
                if (c_Image.SelectedIndex == 0)
                {
                    str = "JPEG";
                }
                else if (c_Image.SelectedIndex == 1)
                {
                    str = "BMP";
                }
                else if (c_Image.SelectedIndex == 2)
                {
                    str = "EMF";
                }
                else if (c_Image.SelectedIndex == 3)
                {
                    str = "TIFF";
                }
                else if (c_Image.SelectedIndex == 4)
                {
                    str = "PNG";
                }
                else if (c_Image.SelectedIndex == 5)
                {
                    str = "GIF";
                }
                else if (c_Image.SelectedIndex == 6)
                {
                    str = "SVG";
                }
                else
                {
                    str = "JPG";
                }
            }
            else if (this.r_Microsoft.IsChecked == true)
            {
                // Two-way mapping: index 0 is XPS and every other index, including -1, is OXPS.
                if (c_Microsoft.SelectedIndex == 0)
                {
                    str = "XPS";
                }
                else
                {
                    str = "OXPS";
                }
            }
            else if (this.r_Presentation.IsChecked == true)
            {
                // Index 0 is PPTX; any other value falls to PPT.
                if (c_Presentation.SelectedIndex == 0)
                {
                    str = "PPTX";
                }
                else
                {
                    str = "PPT";
                }
            }
            else if (this.r_Spreadsheet.IsChecked == true)
            {
                // Indexes 0 to 2 give XLSX, XLS and ODS; every other index ends as CSV.
                if (c_Spreadsheet.SelectedIndex == 0)
                {
                    str = "XLSX";
                }
                else if (c_Spreadsheet.SelectedIndex == 1)
                {
                    str = "XLS";
                }
                else if (c_Spreadsheet.SelectedIndex == 2)
                {
                    str = "ODS";
                }
                else
                {
                    str = "CSV";
                }
            }
            else if (this.r_Web.IsChecked == true)
            {
                // Index 0 gives HTML and anything else gives MHTML.
                if (c_Web.SelectedIndex == 0)
                {
                    str = "HTML";
                }
                else
                {
                    str = "MHTML";
                }
            }

            // The result is whatever the first checked category produced, or the empty default.
            return str;
        }
        /// <summary>
        /// Checks the typed page filter against the mode chosen in cbx_PageFilter and shows a
        /// message box for the first problem found. Range mode (index 3) wants comma-separated
        /// "from-to" pairs of positive integers with from not greater than to; number mode (index
        /// 4) wants comma-separated positive integers. Parse failures, such as empty pieces or
        /// numbers too large for Int32, land in the catch and also return false. For any other mode
        /// the text is not checked and the result is true.
        /// </summary>
        public bool funToValidatePageFilter(string str)
        {
            Boolean result = true;
            try
            {
                // Range mode: "1-3,5-8" passes; "5" (no dash), "0-2" (zero), "3-1" (reversed) and
                // "1--2" (two dashes) are rejected.
                if (cbx_PageFilter.SelectedIndex == 3)
                {
                    // First a whole-string check so that only digits, commas and dashes can appear
                    // anywhere in the input.
                    string Pattern = @"^[0-9,-]+$";
                    if (!Regex.IsMatch(str, Pattern))
                    {
                        MessageBox.Show(this, "Please enter valid page filter.", m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                        return false;
                    }
                    // Each comma-separated piece is checked on its own; "1-3,,5-6" yields an empty
                    // middle piece, which fails the next pattern because + needs at least one
                    // character.
                    string[] Filter = str.Split(',');
                    foreach (var item in Filter)
                    {
                        // Per piece, only digits and dashes are allowed, so any comma is already
                        // gone after the split.
                        string Pattern1 = @"^[0-9-]+$";

                        if (!Regex.IsMatch(item, Pattern1))
                        {
                            MessageBox.Show(this, "Please enter valid page filter.", m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                            return false;
                        }
                        // A range piece must contain exactly one dash; "7" has none and "1-2-3"
                        // has two, and both are rejected here.
                        char ChracterToCount = '-';
                        if (item.Count(c => c == ChracterToCount) != 1)
                        {
                            MessageBox.Show(this, "Please enter valid page filter.", m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                            return false;
                        }
                        // With one dash the split yields a from part and a to part; either can
                        // still be empty, as in "4-" or "-4".
                        string[] filter1 = item.Split("-");
                        if (filter1.Length != 2)
                        {
                            MessageBox.Show(this, "Please enter valid page filter.", m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                            return false;
                        }
                        // An empty side such as in "4-" makes Int32.Parse throw, which is handled
                        // by the catch below rather than a specific message.
                        int iFrom = Int32.Parse(filter1[0]);
                        int iTo = Int32.Parse(filter1[1]);
                        // Pages are counted from 1, so a zero on either side is invalid; negative
                        // values cannot reach here because the dash is taken as the separator.
                        if (iTo == 0 || iFrom == 0)
                        {
                            MessageBox.Show(this, "Please enter valid page filter.", m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                            return false;
                        }
                        // Equal ends are allowed, so "5-5" selects a single page, while "8-5" is
                        // refused with its own message.
                        if (iTo < iFrom)
                        {
                            MessageBox.Show(this, "\"From\" range can't be greater than \"To\" range..", m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                            return false;
                        }
                    }
                }
                else if (cbx_PageFilter.SelectedIndex == 4)
                {
                    // Number mode: only digits and commas are allowed, so "2,4,7" passes the
                    // pattern while "2-4" or "2 4" do not.
                    string Pattern = @"^[0-9,]+$";
                    if (!Regex.IsMatch(str, Pattern))
                    {
                        MessageBox.Show(this, "Please enter valid page filter.", m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                        return false;
                    }
                    // Every value is parsed; an empty piece from ",3" or "3," throws and goes to
                    // the catch.
                    string[] Filter = str.Split(',');
                    Boolean isLess = false;
                    foreach (var item in Filter)
                    {
                        // Any value below 1, i.e. 0 or a zero-padded "00", marks the list invalid;
                        // the loop still parses the rest, so a later bad piece can throw first.
                        if (Int32.Parse(item) < 1)
                        {
                            isLess = true;
                        }
                    }
                    // One message covers every out-of-range number, reported after the whole list
                    // has been scanned.
                    if (isLess)
                    {
                        MessageBox.Show(this, "Please enter valid page filter.", m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                // Reached by Int32.Parse failures: empty pieces throw FormatException and values
                // beyond Int32 range, e.g. "99999999999", throw OverflowException; both show this
                // same text and fail validation.
                MessageBox.Show(this, "The input string '' was not in a correct format", m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                return false;
            }
            // Only reached when no check above returned false, including when the mode is neither
            // range nor number.
            return result;
        }
        /// <summary>
        /// Lets the user choose the destination folder; the chosen folder path goes into
        /// tx_DesPath, which btn_Convert_Click requires before it will open the conversion window.
        /// </summary>
        private void btn_Destination_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // OpenFolderDialog picks a folder rather than a file, and Multiselect false limits
                // the result to a single FolderName.
                Microsoft.Win32.OpenFolderDialog dialog = new Microsoft.Win32.OpenFolderDialog();

                // Configure open folder dialog box
                dialog.Multiselect = false;

                // Show open folder dialog box
                Nullable<bool> result = dialog.ShowDialog();
                // ShowDialog returns true only when a folder was confirmed; cancelling returns
                // false and the existing path text is left as it was.
                if (result == true)
                {
                    // The path is stored as text only, so the user's choice is visible in the text
                    // box and read back by the Convert handler.
                    tx_DesPath.Text = dialog.FolderName;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Sets the window title and styles the page-filter labels, the Convert button and the
        /// destination button from the theme name in m_Theme. Each named theme uses one accent
        /// colour for the header background, the l_number and l_range text and the destination
        /// button border, plus a darker or white text colour and a named ControlTemplate for the
        /// Convert button. Any theme value not matched below gets the blue default styling.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The title is set before the theme block, so it is applied even if styling later
                // throws.
                this.Title = m_AppNameView;

                // Comparisons are exact and case-sensitive, so a value such as "orange" or a null
                // theme falls through to the default branch.
                if (m_Theme == "Orange") // orange //Template changed
                {
                    label_Change.Background = new SolidColorBrush(Color.FromRgb(249, 182, 131));
                    l_number.Foreground = new SolidColorBrush(Color.FromRgb(249, 182, 131));
                    l_range.Foreground = new SolidColorBrush(Color.FromRgb(249, 182, 131));
                    btn_Convert.Foreground = new SolidColorBrush(Color.FromRgb(137, 77, 21));
                    // FindResource throws when no resource has this key; the catch below swallows
                    // that, leaving the remaining assignments in this branch unapplied.
                    btn_Convert.Template = (ControlTemplate)FindResource("TmplateOrange");
                    btn_Destination.Background = new SolidColorBrush(Color.FromRgb(255, 244, 237));
                    btn_Destination.Foreground = new SolidColorBrush(Color.FromRgb(137, 77, 21));
                    btn_Destination.BorderBrush = new SolidColorBrush(Color.FromRgb(249, 182, 131));
                }
                else if (m_Theme == "Dark")//Template changed
                {
                    // The dark theme uses a single dark grey for the header, the hint labels and
                    // the destination button's text and border, with white text on the Convert
                    // button.
                    label_Change.Background = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                    l_number.Foreground = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                    l_range.Foreground = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                    btn_Convert.Foreground = Brushes.White;
                    btn_Convert.Template = (ControlTemplate)FindResource("TmplateDark");
                    btn_Destination.Background = new SolidColorBrush(Color.FromRgb(240, 240, 240));
                    btn_Destination.Foreground = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                    btn_Destination.BorderBrush = new SolidColorBrush(Color.FromRgb(66, 66, 66));
                }
                else if (m_Theme == "Fuchsia") //Template changed
                {
                    // Fuchsia follows the same scheme: light accent for header and labels, darker
                    // accent for button text, very light tint for the destination button
                    // background.
                    label_Change.Background = new SolidColorBrush(Color.FromRgb(241, 176, 235));
                    l_number.Foreground = new SolidColorBrush(Color.FromRgb(241, 176, 235));
                    l_range.Foreground = new SolidColorBrush(Color.FromRgb(241, 176, 235));
                    btn_Convert.Foreground = new SolidColorBrush(Color.FromRgb(127, 74, 126));
                    btn_Convert.Template = (ControlTemplate)FindResource("TmplateFuchsia");
                    btn_Destination.Background = new SolidColorBrush(Color.FromRgb(251, 240, 249));
                    btn_Destination.Foreground = new SolidColorBrush(Color.FromRgb(127, 74, 126));
                    btn_Destination.BorderBrush = new SolidColorBrush(Color.FromRgb(241, 176, 235));
                }
                else if (m_Theme == "Green") //Template changed
                {
                    // Green uses the same three-shade layout: light accent, darker text colour and
                    // pale background tint.
                    label_Change.Background = new SolidColorBrush(Color.FromRgb(165, 212, 141));
                    l_number.Foreground = new SolidColorBrush(Color.FromRgb(165, 212, 141));
                    l_range.Foreground = new SolidColorBrush(Color.FromRgb(165, 212, 141));
                    btn_Convert.Foreground = new SolidColorBrush(Color.FromRgb(64, 105, 45));
                    btn_Convert.Template = (ControlTemplate)FindResource("TmplateGreen");
                    btn_Destination.Background = new SolidColorBrush(Color.FromRgb(238, 250, 231));
                    btn_Destination.Foreground = new SolidColorBrush(Color.FromRgb(64, 105, 45));
                    btn_Destination.BorderBrush = new SolidColorBrush(Color.FromRgb(165, 212, 141));
                }
                else//Template changed
                {
                    // Default styling for any other theme value uses one blue for the header,
                    // labels, destination text and border, with white Convert button text and the
                    // TmplateDefault template.
                    label_Change.Background = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                    l_number.Foreground = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                    l_range.Foreground = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                    btn_Convert.Foreground = Brushes.White;
                    btn_Convert.Template = (ControlTemplate)FindResource("TmplateDefault");
                    btn_Destination.Background = new SolidColorBrush(Color.FromRgb(240, 247, 255));
                    btn_Destination.Foreground = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                    btn_Destination.BorderBrush = new SolidColorBrush(Color.FromRgb(41, 128, 185));
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
