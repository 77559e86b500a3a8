/*
 * Applies the fuchsia colour theme to the main window, and turns a previewed file into a temporary
 * PDF or HTML copy for display. The theme method stores the theme name in CForLaunchUp.m_Theme and
 * in the registry, then restyles controls one at a time, using reflection to reach inside the
 * document viewer's find toolbar. funToPreviewOthers picks a converter from the upper-cased
 * extension of m_ViewedFileOriginal. Each converter writes Preview.pdf or Preview.html into
 * m_TempDirectory and, only on success, points m_ViewedFile at it. The spreadsheet and
 * presentation converters share one password rule, driven by Preview_Password and the
 * m_filePassword list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Drawing.Printing;
using System.Windows.Xps.Packaging;
using System.Windows.Xps;
using System.Windows.Media.Animation;
using System.Linq;
using Kernel_Document_Converter;
using System.Windows.Documents;
using Microsoft.Win32;
using System.Security.Cryptography;
using Font = System.Drawing.Font;
using Point = System.Windows.Point;
using CsvHelper;
using System.Xaml;


//Add Reference
using Microsoft.Web.WebView2.Wpf;
using System.Windows.Media.Effects;
using System.Windows.Controls.Primitives;
using System.Printing;
using System.Windows.Shapes;

namespace JalnoRa
{
    public partial class MainHomePage : Window
    {
        /// <summary>
        /// Styling happens only when r_ToolBarPurple is already checked. If it is unchecked, this
        /// call just checks it and returns, without touching the registry or any control. The theme
        /// is therefore saved and painted only by a call made while that radio button is checked.
        /// </summary>
        public void funToSetFuchsiaTheme()
        {
            try
            {
                // The theme name is recorded before the branch, so it changes even on the call
                // that only checks the radio button.
                CForLaunchUp.m_Theme = "Fuchsia";
                if (r_ToolBarPurple.IsChecked == false)
                {
                    r_ToolBarPurple.IsChecked = true;
                }
                else
                {
                    try
                    {
                        // The key is looked up first under SOFTWARE\Microsoft, then under the
                        // WOW6432Node view, and is created under the first path only when neither
                        // exists. Whichever key is found or created gets the Theme value. The key
                        // is opened writable under LocalMachine, where writing can be refused;
                        // this inner catch logs that and lets the styling below run anyway.
                        RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                        if (rk == null)
                        {
                            rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                            if (rk == null)
                            {
                                rk = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon");
                                rk.SetValue("Theme", CForLaunchUp.m_Theme);
                            }
                            else
                                rk.SetValue("Theme", CForLaunchUp.m_Theme);
                        }
                        else
                            rk.SetValue("Theme", CForLaunchUp.m_Theme);
                        rk.Close();
                    }
                    catch (Exception ex)
                    {
                        //Logging Purpose
                        string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n";
                        WriteLog(strLog);
                    }
                    // ListData gets its item container style when gv_Data is non-null.
                    // FindResource throws if the key is in no dictionary in scope, and that would
                    // end the whole method through the outer catch. SetResourceReference, used
                    // below, instead accepts a missing key and picks up the style whenever it
                    // appears.
                    if (gv_Data != null)
                    {
                        //listdata
                        ListData.ItemContainerStyle = (Style)FindResource("ListViewItemStyle_Fuchsia");
                        //listdata
                    }
                    if (btn_Add != null)
                    {
                        // A resource reference rather than an assigned Style, so the button
                        // follows later changes to the ButtonStyle_Fuchsia resource.
                        btn_Add.SetResourceReference(StyleProperty, "ButtonStyle_Fuchsia");
                    }
                    if (btn_RemoveAll != null)
                    {
                        btn_RemoveAll.SetResourceReference(StyleProperty, "ButtonStyle_Fuchsia");
                    }
                    if (btn_RemoveSel != null)
                    {
                        btn_RemoveSel.SetResourceReference(StyleProperty, "ButtonStyle_Fuchsia");
                    }
                    if (docViewer != null)
                    {
                        //docviewer
                        object findToolBarHost = docViewer.Template.FindName("PART_FindToolBarHost", docViewer);

                        // FindName returns null when the template has not yet been applied to
                        // docViewer. In that case all the find toolbar changes are skipped and
                        // only the viewer style at the end of this block is set.
                        if (findToolBarHost != null)
                        {
                            // The host's Content is read through reflection by property name, so
                            // the host's own type does not matter. If Content is not a ToolBar,
                            // the as-cast gives null and the next line throws; the outer catch
                            // logs it, and every control after this point keeps its old look.
                            ToolBar findToolBar = findToolBarHost.GetType().GetProperty("Content").GetValue(findToolBarHost, null) as ToolBar;
                            findToolBar.Background = new SolidColorBrush(Color.FromRgb(251, 240, 249));
                            // Collapsing the overflow grid and zeroing the main panel margin let
                            // the find toolbar sit flush, without its overflow area. Both template
                            // parts are optional and are skipped when the toolbar template lacks
                            // them.
                            FrameworkElement overflowPanel = findToolBar.Template.FindName("OverflowGrid", findToolBar) as FrameworkElement;
                            if (overflowPanel != null)
                                overflowPanel.Visibility = Visibility.Collapsed;

                            FrameworkElement mainPanelBorder = findToolBar.Template.FindName("MainPanelBorder", findToolBar) as FrameworkElement;
                            if (mainPanelBorder != null)
                                mainPanelBorder.Margin = new Thickness();

                            //options menu
                            MenuItem miOptionsMenuItem = (MenuItem)findToolBar.GetType().GetField("OptionsMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(findToolBar);
                            // The options menu item comes from a non-public field read by
                            // reflection. If no field has that name, GetField returns null and
                            // GetValue throws into the outer catch. The item is reshaped into a
                            // short arrow glyph with no border so it fits the themed toolbar.
                            miOptionsMenuItem.Height = 20;
                            miOptionsMenuItem.Header = "▽";
                            miOptionsMenuItem.Background = new SolidColorBrush(Color.FromRgb(251, 240, 249));
                            miOptionsMenuItem.BorderThickness = new Thickness(0);
                            miOptionsMenuItem.Style = (Style)FindResource("MenuItemStyle_Fuchsia");
                            // Each child item is cast to MenuItem, so a child of any other type
                            // would throw an InvalidCastException into the outer catch.
                            for (int i = 0; i < miOptionsMenuItem.Items.Count; i++)
                            {
                                ((MenuItem)miOptionsMenuItem.Items[i]).Style = (Style)FindResource("MenuItemStyle_Fuchsia");
                            }
                            //options menu

                            //findnextbutton
                            Button findNext = (Button)findToolBar.GetType().GetField("FindNextButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(findToolBar);
                            // Unlike the options menu item, the two search buttons are
                            // null-checked, so a field that exists but holds null is skipped
                            // rather than throwing.
                            if (findNext != null)
                            {
                                findNext.Style = (Style)FindResource("ButtonStyle_Fuchsia");
                            }
                            //findnextbutton

                            //findpreviousbutton
                            Button findPrev = (Button)findToolBar.GetType().GetField("FindPreviousButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(findToolBar);
                            if (findPrev != null)
                            {
                                findPrev.Style = (Style)FindResource("ButtonStyle_Fuchsia");
                            }
                            //findpreviousbutton

                            //FindTextBoxBorder
                            Border findTextBoxBorder = (Border)findToolBar.GetType().GetField("FindTextBoxBorder", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(findToolBar);
                            // The text box border and the find label share one tint, which differs
                            // from the lighter toolbar background set above.
                            if (findTextBoxBorder != null)
                            {
                                findTextBoxBorder.BorderBrush = new SolidColorBrush(Color.FromRgb(252, 215, 246));
                            }
                            Label findLabel = (Label)findToolBar.GetType().GetField("FindTextLabel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(findToolBar);
                            if (findLabel != null)
                            {
                                findLabel.Foreground = new SolidColorBrush(Color.FromRgb(252, 215, 246));
                            }
                            //FindTextBoxBorder

                        }
                        // The viewer style is applied even when the find toolbar host was not
                        // found.
                        docViewer.SetResourceReference(StyleProperty, "DocumentViewerStyle_Fuchsia");
                        //docviewer

                    }
                    // The other theme radio buttons are unchecked by hand, so r_ToolBarPurple,
                    // which this method ties to the fuchsia theme, stays the only one selected.
                    if (r_ToolBarDefault != null)
                    {
                        r_ToolBarDefault.IsChecked = false;
                    }
                    if (r_ToolBarDark != null)
                    {
                        r_ToolBarDark.IsChecked = false;
                    }
                    if (r_ToolBarPink != null)
                    {
                        r_ToolBarPink.IsChecked = false;
                    }
                    if (r_ToolBarSkyBlue != null)
                    {
                        r_ToolBarSkyBlue.IsChecked = false;
                    }
                    // The three canvases get the same colour, but each gets its own new brush
                    // instance.
                    if (can_DocumentFile != null)
                    {
                        can_DocumentFile.Background = new SolidColorBrush(Color.FromRgb(241, 176, 235));
                    }
                    if (can_Preview != null)
                    {
                        can_Preview.Background = new SolidColorBrush(Color.FromRgb(241, 176, 235));
                    }
                    if (can_Footer != null)
                    {
                        can_Footer.Background = new SolidColorBrush(Color.FromRgb(241, 176, 235));
                    }
                    if (hp_link != null)
                    {
                        // The hyperlink text uses a darker shade than the canvas background so it
                        // stands out against it.
                        hp_link.Foreground = new SolidColorBrush(Color.FromRgb(127, 74, 126));
                    }
                    if (lbl_Previewed_File != null)
                    {
                        lbl_Previewed_File.Foreground = new SolidColorBrush(Color.FromRgb(241, 176, 235));
                    }
                    // These action buttons get local Background, Foreground and BorderBrush values
                    // instead of a style. Local values outrank style setters, so a later theme
                    // must overwrite these properties directly for its own colours to show.
                    if (btn_Convert != null)
                    {
                        btn_Convert.Background = new SolidColorBrush(Color.FromRgb(251, 240, 249));
                        btn_Convert.Foreground = Brushes.Black;
                        btn_Convert.BorderBrush = Brushes.Black;
                    }
                    if (btn_Extract != null)
                    {
                        btn_Extract.Background = new SolidColorBrush(Color.FromRgb(251, 240, 249));
                        btn_Extract.Foreground = Brushes.Black;
                        btn_Extract.BorderBrush = Brushes.Black;
                    }
                    if (Button_HidePreview != null)
                    {
                        Button_HidePreview.Background = new SolidColorBrush(Color.FromRgb(251, 240, 249));
                        Button_HidePreview.Foreground = Brushes.Black;
                        Button_HidePreview.BorderBrush = Brushes.Black;
                    }
                    //main menu
                    if (menu_LI != null)
                    {
                        // Every menu and menu item, including the entries for the other themes,
                        // shares the MenuItemStyle_Fuchsia reference. Each is null-checked on its
                        // own, so a missing element skips only itself.
                        menu_LI.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (m_File != null)
                    {
                        m_File.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (m_Help != null)
                    {
                        m_Help.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (m_View != null)
                    {
                        m_View.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (m_Tools != null)
                    {
                        m_Tools.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }

                    if (menu_About != null)
                    {
                        menu_About.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (menu_ActiVate != null)
                    {
                        menu_ActiVate.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (menu_Add != null)
                    {
                        menu_Add.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (menu_Buy != null)
                    {
                        menu_Buy.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }

                    if (menu_Dark != null)
                    {
                        menu_Dark.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (menu_Default != null)
                    {
                        menu_Default.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (menu_Exit != null)
                    {
                        menu_Exit.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (menu_Help != null)
                    {
                        menu_Help.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (menu_SkyBlue != null)
                    {
                        menu_SkyBlue.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (menu_show != null)
                    {
                        menu_show.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (menu_Settings != null)
                    {
                        menu_Settings.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (menu_Pink != null)
                    {
                        menu_Pink.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (menu_Purple != null)
                    {
                        menu_Purple.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (menu_Log != null)
                    {
                        menu_Log.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    if (menu_PageBorder != null)
                    {
                        menu_PageBorder.SetResourceReference(StyleProperty, "MenuItemStyle_Fuchsia");
                    }
                    //main menu
                }

            }
            catch (Exception ex)
            {
                //Logging Purpose
                string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n";
                // An exception anywhere above, including inside the reflection lookups, ends up
                // here and is logged. Controls already restyled keep their new look, and the rest
                // keep the old one.
                WriteLog(strLog);
            }
        }
        /// <summary>
        /// Method to assigned others type files for preview
        /// </summary>
        public void funToPreviewOthers()
        {
            // Extension groups used for routing. The entries are upper case because the extension
            // is upper-cased before lookup, so ".xlsx" and ".XLSX" match alike.
            List<string> cells = new List<string>();
            cells.Add(".XLSX");
            cells.Add(".XLS");
            cells.Add(".CSV");
            cells.Add(".ODS");
            List<string> epub = new List<string>() { ".EPUB" };
            List<string> ppt = new List<string> { ".PPTX", ".PPT" };
            List<string> word = new List<string>() { ".DOC", ".DOCX", ".TXT", ".ODT", ".RTF", ".MOBI", ".MHTML" };
            List<string> html = new List<string>() { ".HTML", ".XHTML" };
            // m_ViewedFileOriginal holds the source path. The converters write their output
            // elsewhere and set m_ViewedFile, so the original path stays unchanged.
            string v_file = m_ViewedFileOriginal;
            // GetExtension keeps the leading dot: "report.xlsx" gives ".XLSX". A name without an
            // extension gives an empty string, which is in no list and so takes the image route at
            // the end.
            string extn = System.IO.Path.GetExtension(v_file).ToUpper();
            // The checks run in order and each extension is in one list only, so at most one
            // converter runs per call.
            if (cells.Contains(extn))
            {
                funToPreviewCell(v_file);
                // Dispatcher.Invoke runs the lambda synchronously on the UI thread, where
                // m_WaitWindow lives. The converters catch their own errors, so this step also
                // runs after a failed conversion, with m_ViewedFile still at its previous value.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        m_boolConverted = true;
                        this.m_WaitWindow.Close();
                    }
                    catch (Exception ex)
                    {
                        //Logging Purpose
                        string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n";
                        WriteLog(strLog);
                    }

                });
            }
            else if (epub.Contains(extn))
            {
                // EPUB takes the PDF route through the PDF library's EPUB loader; the same
                // flag-and-close step follows.
                funToPreviewEpub(v_file);
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        m_boolConverted = true;
                        this.m_WaitWindow.Close();
                    }
                    catch (Exception ex)
                    {
                        //Logging Purpose
                        string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n";
                        WriteLog(strLog);
                    }

                });
            }
            else if (ppt.Contains(extn))
            {
                // PPTX and PPT both go to funToPreviewPptx, which chooses the load format itself
                // from the extension.
                funToPreviewPptx(v_file);
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        m_boolConverted = true;
                        this.m_WaitWindow.Close();
                    }
                    catch (Exception ex)
                    {
                        //Logging Purpose
                        string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n";
                        WriteLog(strLog);
                    }
                });
            }
            else if (word.Contains(extn))
            {
                // The word group also holds .TXT, .RTF, .ODT, .MOBI and .MHTML, so all of these go
                // to funToPreviewWord.
                funToPreviewWord(v_file);
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        m_boolConverted = true;
                        this.m_WaitWindow.Close();
                    }
                    catch (Exception ex)
                    {
                        //Logging Purpose
                        string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n";
                        WriteLog(strLog);
                    }
                });
            }
            else if (!html.Contains(extn))
            {
                // Reached by any extension that is in none of the earlier lists and is not HTML or
                // XHTML, such as ".ODG", ".PNG" or an empty extension; all of these go to the
                // image loader. HTML and XHTML fail every branch, so for them nothing is converted
                // and this method does not close the wait window.
                funToPreviewODG(v_file);
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        m_boolConverted = true;
                        this.m_WaitWindow.Close();
                    }
                    catch (Exception ex)
                    {
                        //Logging Purpose
                        string strLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________" + "\n\n\n";
                        WriteLog(strLog);
                    }
                });
            }
        }
        /// <summary>
        /// Method to convert odg to pdf for preview
        /// </summary>
        /// <param name="fName">File Path</param>
        private void funToPreviewODG(string fName)
        {
            try
            {
                using Aspose.Imaging.Image image = Aspose.Imaging.Image.Load(fName);
                // The image library loads the file and writes a PDF. The fixed name Preview.pdf in
                // m_TempDirectory is shared by all the PDF routes and overwritten by each preview,
                // so only the latest conversion remains.
                image.Save(m_TempDirectory + "\\Preview.pdf", new Aspose.Imaging.ImageOptions.PdfOptions());
                // m_ViewedFile is set only after Save returns, so a failed load or save leaves it
                // pointing at the previous preview. The method returns nothing, so this assignment
                // is the only sign of success.
                m_ViewedFile = m_TempDirectory + "\\Preview.pdf";
            }
            catch (Exception)
            {
                // Any exception, whatever its cause, gets the same warning box and is not written
                // to the log.
                System.Windows.MessageBox.Show("The file may be invalid or unsupported.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        private void funToPreviewEpub(string fName)
        {
            try
            {
                // EpubLoadOptions make the PDF library read the input as EPUB. The document is
                // then saved as PDF to the shared Preview.pdf, and the using declaration disposes
                // it when execution leaves the try block.
                Aspose.Pdf.EpubLoadOptions loadOptions = new Aspose.Pdf.EpubLoadOptions();
                using Aspose.Pdf.Document pdfDocument = new Aspose.Pdf.Document(fName,loadOptions);
                pdfDocument.Save(m_TempDirectory + "\\Preview.pdf", Aspose.Pdf.SaveFormat.Pdf);
                m_ViewedFile = m_TempDirectory + "\\Preview.pdf";
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("The file may be invalid or unsupported.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        private void funToPreviewPptx(string fName)
        {
            try
            {
                Aspose.Slides.Presentation p;
                // Only the extension ".PPTX" in any letter case loads as PPTX. Every other file
                // reaching this method, which from funToPreviewOthers means ".PPT", loads in the
                // older binary format.
                if (System.IO.Path.GetExtension(fName).ToUpper() == ".PPTX")
                {
                    Aspose.Slides.LoadOptions lOptions = new Aspose.Slides.LoadOptions(Aspose.Slides.LoadFormat.Pptx);
                    // A password is supplied only after Preview_Password has verified one. With
                    // the remember option off, the single verified password is used; with it on,
                    // the per-file list is searched instead.
                    if (Preview_Password.m_verified)
                    {
                        if (Preview_Password.m_Remember == false)
                        {
                            lOptions.Password = Preview_Password.m_verifiedPassword;
                        }
                        else
                        {
                            // m_filePassword holds string arrays with the file path at index 0 and
                            // its password at index 1. The loop does not stop at a match, so with
                            // duplicate entries the last matching one wins. The == comparison is
                            // ordinal and case-sensitive, so "A.pptx" and "a.pptx" count as
                            // different files. If nothing matches, no password is set.
                            if (m_filePassword.Count > 0)
                            {
                                foreach (string[] strV in m_filePassword)
                                {
                                    if (strV[0] == fName)
                                    {
                                        lOptions.Password = strV[1];
                                    }
                                }
                            }
                        }
                    }
                    p = new Aspose.Slides.Presentation(fName, lOptions);
                }
                else
                {
                    // Same password rule as in the PPTX branch; only the load format differs.
                    Aspose.Slides.LoadOptions lOptions = new Aspose.Slides.LoadOptions(Aspose.Slides.LoadFormat.Ppt);
                    if (Preview_Password.m_verified)
                    {
                        if (Preview_Password.m_Remember == false)
                        {
                            lOptions.Password = Preview_Password.m_verifiedPassword;
                        }
                        else
                        {
                            if (m_filePassword.Count > 0)
                            {
                                foreach (string[] strV in m_filePassword)
                                {
                                    if (strV[0] == fName)
                                    {
                                        lOptions.Password = strV[1];
                                    }
                                }
                            }
                        }
                    }
                    p = new Aspose.Slides.Presentation(fName, lOptions);
                }
                if (p != null)
                {

                    // The presentation is saved to the shared Preview.pdf and disposed, and only
                    // then is m_ViewedFile pointed at the new file.
                    p.Save(m_TempDirectory + "\\Preview.pdf", Aspose.Slides.Export.SaveFormat.Pdf);
                    p.Dispose();
                    m_ViewedFile = m_TempDirectory + "\\Preview.pdf";
                }
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("The file may be invalid or unsupported.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        /// <summary>
        /// Method to preview spreadsheet files
        /// </summary>
        /// <param name="fName">file path</param>
        private void funToPreviewCell(string fName)
        {
            try
            {
                // The branch is chosen by the upper-cased extension. XLSX, XLS and ODS use the
                // same password rule as the presentation route; the MHTML and text branches take
                // no password.
                string fextn = System.IO.Path.GetExtension(fName).ToUpper();
                Aspose.Cells.Workbook workbook;
                if (fextn == ".XLSX")
                {
                    Aspose.Cells.LoadOptions loadOptions = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Xlsx);
                    if (Preview_Password.m_verified)
                    {
                        if (Preview_Password.m_Remember == false)
                        {
                            loadOptions.Password = Preview_Password.m_verifiedPassword;
                        }
                        else
                        {
                            if (m_filePassword.Count > 0)
                            {
                                foreach (string[] strV in m_filePassword)
                                {
                                    if (strV[0] == fName)
                                    {
                                        loadOptions.Password = strV[1];
                                    }
                                }
                            }
                        }
                    }
                    workbook = new Aspose.Cells.Workbook(fName, loadOptions);
                }
                else if (fextn == ".XLS")
                {
                    Aspose.Cells.LoadOptions loadOptions = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Excel97To2003);
                    if (Preview_Password.m_verified)
                    {
                        if (Preview_Password.m_Remember == false)
                        {
                            loadOptions.Password = Preview_Password.m_verifiedPassword;
                        }
                        else
                        {
                            if (m_filePassword.Count > 0)
                            {
                                foreach (string[] strV in m_filePassword)
                                {
                                    if (strV[0] == fName)
                                    {
                                        loadOptions.Password = strV[1];
                                    }
                                }
                            }
                        }
                    }
                    workbook = new Aspose.Cells.Workbook(fName, loadOptions);
                }
                else if (fextn == ".MHTML")
                {
                    Aspose.Cells.LoadOptions loadOptions = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.MHtml);
                    workbook = new Aspose.Cells.Workbook(fName, loadOptions);
                }
                else if (fextn == ".ODS")
                {
                    Aspose.Cells.LoadOptions loadOptions = new Aspose.Cells.LoadOptions(Aspose.Cells.LoadFormat.Ods);
                    if (Preview_Password.m_verified)
                    {
                        if (Preview_Password.m_Remember == false)
                        {
                            loadOptions.Password = Preview_Password.m_verifiedPassword;
                        }
                        else
                        {
                            if (m_filePassword.Count > 0)
                            {
                                foreach (string[] strV in m_filePassword)
                                {
                                    if (strV[0] == fName)
                                    {
                                        loadOptions.Password = strV[1];
                                    }
                                }
                            }
                        }
                    }
                    workbook = new Aspose.Cells.Workbook(fName, loadOptions);
                }
                else
                {
                    // Any extension not matched above, which from funToPreviewOthers means ".CSV",
                    // is parsed as comma-separated text.
                    Aspose.Cells.TxtLoadOptions loadOptions = new Aspose.Cells.TxtLoadOptions(Aspose.Cells.LoadFormat.CSV);
                    loadOptions.Encoding = Encoding.UTF8;
                    // UTF-8 is the assumed encoding, and IsMultiEncoded tells the loader that the
                    // file may mix encodings.
                    loadOptions.IsMultiEncoded = true;
                    workbook = new Aspose.Cells.Workbook(fName, loadOptions);
                }
                if (workbook != null)
                {
                    // Columns on every worksheet are auto-fitted before export, so the HTML cell
                    // widths follow the content rather than the default widths.
                    for (int i = 0; i < workbook.Worksheets.Count; i++)
                    {
                        workbook.Worksheets[i].AutoFitColumns();
                    }
                    // The HTML options keep fixed widths and draw grid lines and row and column
                    // headings. They also embed images as Base64 inside the page instead of
                    // writing separate image files.
                    Aspose.Cells.HtmlSaveOptions opts = new Aspose.Cells.HtmlSaveOptions();
                    opts.WidthScalable = false;
                    opts.ExportGridLines = true;
                    opts.ExportCellCoordinate = true;
                    opts.ExportDocumentProperties = true;
                    opts.ExportExtraHeadings = true;
                    opts.ExportHeadings = true;
                    opts.ExportImagesAsBase64 = true;
                    opts.ExportSimilarBorderStyle = true;
                    opts.Encoding = Encoding.UTF8;
                    // This route writes Preview.html while the others write Preview.pdf, so the
                    // extension of m_ViewedFile shows which kind of preview was produced.
                    workbook.Save(m_TempDirectory + "\\Preview.html", opts);
                    m_ViewedFile = m_TempDirectory + "\\Preview.html";
                }
            }
            catch (Exception)
            {
                // As in the other converters, a failure only shows a warning, and m_ViewedFile
                // keeps its previous value.
                System.Windows.MessageBox.Show("The file may be invalid or unsupported.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
