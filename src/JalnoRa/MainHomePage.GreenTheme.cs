/*
 * Switches the main window to the green colour theme and saves that choice. The shared theme value
 * is set first. If r_ToolBarSkyBlue is unchecked, the method checks it and stops there. Otherwise
 * it writes the theme name to a machine-wide registry value. It then restyles the window's
 * controls, including the private parts of the document viewer's find toolbar, which it reaches
 * through reflection. Errors are written through WriteLog and never reach the caller.
 */
using Aspose.Cells;
using Aspose.Imaging;
using Aspose.Slides;
using Aspose.Words;
using Kernel_Document_Converter;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace JalnoRa
{
    /// <summary>
    /// Interaction logic for MainHomePage
    /// </summary>
    public partial class MainHomePage : Window
    {
        #region Color Changes
        /// <summary>
        /// Applies the green theme. Errors in the registry write are logged, and restyling still
        /// goes ahead. Any other exception ends the method at the step that failed, so controls
        /// later in the sequence keep their previous look.
        /// </summary>
        public void funToSetGreenTheme()
        {
            try
            {
                // This is set before the toggle check, so the shared theme value is "Green" even
                // when the method returns early without saving or restyling.
                Kernel_Document_Converter.CForLaunchUp.m_Theme = "Green";
                // IsChecked is a nullable bool, so this branch runs only for an explicit false.
                // For example, false leads to checking the toggle and returning, while true or
                // null goes on to the save and restyle steps.
                if (this.r_ToolBarSkyBlue.IsChecked == false)
                {
                    this.r_ToolBarSkyBlue.IsChecked = true;
                    return;
                }
                else
                {
                    try
                    {
                        // Opens the subkey for writing under HKEY_LOCAL_MACHINE. OpenSubKey
                        // returns null when the key is missing, which drives the fallbacks below.
                        // Writing here usually needs elevated rights; a denied write throws into
                        // the inner catch, and restyling still runs.
                        RegistryKey myKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                        if (myKey != null)
                        {
                            myKey.SetValue("Theme", Kernel_Document_Converter.CForLaunchUp.m_Theme);
                        }
                        else
                        {
                            // The second attempt uses the 32-bit registry view path, where a
                            // 32-bit install would have placed the key.
                            myKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                            if (myKey != null)
                            {
                                myKey.SetValue("Theme", Kernel_Document_Converter.CForLaunchUp.m_Theme);
                            }
                            else
                            {
                                // The key is created only if neither path exists, and always under
                                // the first path, not the 32-bit one.
                                myKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon");
                                myKey.SetValue("Theme", Kernel_Document_Converter.CForLaunchUp.m_Theme);
                            }
                        }
                        myKey.Close();
                    }
                    catch (Exception ex)
                    {
                        // Log entries are a timestamp, "___", the message, the stack trace and a
                        // separator line, and this layout matches the outer catch.
                        string MessageToLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                        WriteLog(MessageToLog);
                    }
                    // FindResource looks the style up once and throws if the key is missing, which
                    // would skip every later step.
                    if (this.gv_Data != null)
                        this.ListData.ItemContainerStyle = (System.Windows.Style)FindResource("ListViewItemStyle_Green");

                    // SetResourceReference binds dynamically, so the button follows later changes
                    // to that resource. A missing key does not throw here; the style simply stays
                    // unset.
                    if (this.btn_Add != null)
                        this.btn_Add.SetResourceReference(Button.StyleProperty, "ButtonStyle_Green");

                    if (this.btn_RemoveAll != null)
                        this.btn_RemoveAll.SetResourceReference(Button.StyleProperty, "ButtonStyle_Green");

                    if (this.btn_RemoveSel != null)
                        this.btn_RemoveSel.SetResourceReference(Button.StyleProperty, "ButtonStyle_Green");

                    if (this.docViewer != null)
                    {
                        // Looks up a named part in the document viewer's applied template. This
                        // needs the template to be applied already, or the Template property and
                        // the lookup come back empty.
                        object findToolBarHost = this.docViewer.Template.FindName("PART_FindToolBarHost", this.docViewer);
                        if (findToolBarHost != null)
                        {
                            // The host's content is read by reflection through its public Content
                            // property. The code after this assumes the content is a ToolBar; any
                            // other type gives null, and the next line then throws into the outer
                            // catch.
                            ToolBar findToolBar = findToolBarHost.GetType().GetProperty("Content").GetValue(findToolBarHost) as ToolBar;

                            findToolBar.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(238, 250, 231));

                            // These parts come from the toolbar's template. Both are checked for
                            // null, so a template without them is simply left as it is.
                            FrameworkElement overflowPanel = findToolBar.Template.FindName("OverflowGrid", findToolBar) as FrameworkElement;
                            if (overflowPanel != null) overflowPanel.Visibility = System.Windows.Visibility.Collapsed;

                            FrameworkElement mainPanelBorder = findToolBar.Template.FindName("MainPanelBorder", findToolBar) as FrameworkElement;
                            if (mainPanelBorder != null) mainPanelBorder.Margin = new Thickness(0);

                            // Reads a non-public instance field by name, so this depends on the
                            // find toolbar's internal field names. If the field is missing,
                            // GetField returns null and GetValue throws.
                            MenuItem menuItem = (MenuItem)findToolBar.GetType().GetField("OptionsMenuItem", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(findToolBar);
                            menuItem.Height = 20;
                            menuItem.Header = "▽";
                            menuItem.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(238, 250, 231));
                            menuItem.BorderThickness = new Thickness(0);
                            menuItem.Style = (System.Windows.Style)FindResource("MenuItemStyle_Green");

                            // Styles each entry of the options menu. Each entry must be a
                            // MenuItem, or the cast gives null and setting Style throws.
                            for (int j = 0; j < menuItem.Items.Count; j++)
                            {
                                (menuItem.Items[j] as MenuItem).Style = (System.Windows.Style)FindResource("MenuItemStyle_Green");
                            }

                            // The two navigation buttons are fetched the same way, but here a null
                            // field value is skipped rather than styled.
                            Button FindNextButton = (Button)findToolBar.GetType().GetField("FindNextButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(findToolBar);
                            if (FindNextButton != null)
                            {
                                FindNextButton.Style = (System.Windows.Style)FindResource("ButtonStyle_Green");
                            }

                            Button FindPreviousButton = (Button)findToolBar.GetType().GetField("FindPreviousButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(findToolBar);
                            if (FindPreviousButton != null)
                            {
                                FindPreviousButton.Style = (System.Windows.Style)FindResource("ButtonStyle_Green");
                            }

                            // The search box border and its label both use the same RGB colour as
                            // the canvases further down.
                            System.Windows.Controls.Border FindTextBoxBorder = (System.Windows.Controls.Border)findToolBar.GetType().GetField("FindTextBoxBorder", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(findToolBar);
                            if (FindTextBoxBorder != null)
                            {
                                FindTextBoxBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(165, 212, 141));
                            }

                            Label FindTextLabel = (Label)findToolBar.GetType().GetField("FindTextLabel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(findToolBar);
                            if (FindTextLabel != null)
                            {
                                FindTextLabel.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(165, 212, 141));
                            }
                        }

                        // The viewer's own style is applied after its find toolbar has been
                        // adjusted.
                        this.docViewer.SetResourceReference(DocumentViewer.StyleProperty, "DocumentViewerStyle_Green");
                    }

                    // Unchecks the other theme toggles. Of the toggles handled here, only
                    // r_ToolBarSkyBlue stays checked.
                    if (this.r_ToolBarPurple != null)
                        this.r_ToolBarPurple.IsChecked = false;

                    if (this.r_ToolBarDark != null)
                        this.r_ToolBarDark.IsChecked = false;

                    if (this.r_ToolBarPink != null)
                        this.r_ToolBarPink.IsChecked = false;

                    if (this.r_ToolBarDefault != null)
                        this.r_ToolBarDefault.IsChecked = false;


                    // These canvases, the footer and the previewed-file label share one RGB value,
                    // and the link uses a darker one.
                    if (this.can_DocumentFile != null)
                        this.can_DocumentFile.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(165, 212, 141));

                    if (this.can_Preview != null)
                        this.can_Preview.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(165, 212, 141));

                    if (this.hp_link != null)
                        this.hp_link.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(64, 105, 45));

                    if (this.can_Footer != null)
                        this.can_Footer.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(165, 212, 141));

                    if (this.lbl_Previewed_File != null)
                        this.lbl_Previewed_File.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(165, 212, 141));

                    if (this.btn_Convert != null)
                    {
                        // Setting Background, Foreground and BorderBrush directly gives them local
                        // values. In WPF, local values take precedence over any style setters for
                        // these three properties.
                        this.btn_Convert.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(238, 250, 231));
                        this.btn_Convert.Foreground = System.Windows.Media.Brushes.Black;
                        this.btn_Convert.BorderBrush = System.Windows.Media.Brushes.Black;
                    }


                    if (this.btn_Extract != null)
                    {
                        this.btn_Extract.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(238, 250, 231));
                        this.btn_Extract.Foreground = System.Windows.Media.Brushes.Black;
                        this.btn_Extract.BorderBrush = System.Windows.Media.Brushes.Black;
                    }

                    if (this.Button_HidePreview != null)
                    {
                        this.Button_HidePreview.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(238, 250, 231));
                        this.Button_HidePreview.Foreground = System.Windows.Media.Brushes.Black;
                        this.Button_HidePreview.BorderBrush = System.Windows.Media.Brushes.Black;
                    }

                    // Button.StyleProperty is the shared FrameworkElement.StyleProperty, so
                    // passing it to menu items sets their Style just as MenuItem.StyleProperty
                    // would.
                    if (this.menu_LI != null)
                        this.menu_LI.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.m_File != null)
                        this.m_File.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.m_Help != null)
                        this.m_Help.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.m_View != null)
                        this.m_View.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.m_Tools != null)
                        this.m_Tools.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.menu_About != null)
                        this.menu_About.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.menu_ActiVate != null)
                        this.menu_ActiVate.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.menu_Add != null)
                        this.menu_Add.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.menu_Buy != null)
                        this.menu_Buy.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.menu_Dark != null)
                        this.menu_Dark.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.menu_Default != null)
                        this.menu_Default.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    // Every menu entry, including the theme entries themselves, gets the same
                    // green menu style.
                    if (this.menu_Exit != null)
                        this.menu_Exit.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.menu_Help != null)
                        this.menu_Help.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.menu_SkyBlue != null)
                        this.menu_SkyBlue.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.menu_show != null)
                        this.menu_show.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.menu_Settings != null)
                        this.menu_Settings.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.menu_Pink != null)
                        this.menu_Pink.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.menu_Purple != null)
                        this.menu_Purple.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    // This check reads the field without this, but it refers to the same instance
                    // member as the line below.
                    if (menu_Log != null)
                        this.menu_Log.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");

                    if (this.menu_PageBorder != null)
                        this.menu_PageBorder.SetResourceReference(Button.StyleProperty, "MenuItemStyle_Green");
                }
            }
            catch (Exception ex)
            {
                // The outer catch keeps any exception from the restyle sequence away from the
                // caller. The work done before the failure stays applied, and the rest is skipped.
                string MessageToLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                WriteLog(MessageToLog);
            }
        }
        #endregion
    }
}
