/*
 * Switches the main window to the orange theme in two passes that depend on the r_ToolBarPink
 * toggle. If that toggle is unchecked, the method only checks it and returns. If it is checked, or
 * its IsChecked is null, the method saves the theme name to the machine-wide registry, restyles
 * the list, buttons, document viewer and menus, and clears the other theme toggles.
 * CForLaunchUp.m_Theme holds the selected theme shared with the rest of the program. Exceptions
 * are written to WriteLog with a timestamp and stack trace rather than shown to the user.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using Kernel_Document_Converter;

namespace JalnoRa
{
    public partial class MainHomePage : Window
    {
        /// <summary>
        /// Sets the theme name first, so it is recorded even when the method returns after only
        /// checking the toggle.
        /// </summary>
        public void funToSetOrangeTheme()
        {
            try
            {

                CForLaunchUp.m_Theme = "Orange";
                bool? isPinkWindowTrue = r_ToolBarPink.IsChecked;
                bool isInfo = false;
                // Because IsChecked is a nullable bool, null == false is false, so an
                // indeterminate toggle takes the else branch and applies the full theme, just as a
                // checked one does.
                if (isPinkWindowTrue == isInfo)
                {
                    // Only the toggle is changed here; persisting and restyling happen solely in
                    // the else branch.
                    r_ToolBarPink.IsChecked = true;
                }
                else
                {
                    // Registry failures are caught here, so a failed save is logged and the visual
                    // restyling below still runs.
                    try
                    {
                        // Opens the key writable under the native SOFTWARE\Microsoft path first;
                        // OpenSubKey returns null when the key is absent.
                        RegistryKey themeKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                        if (themeKey == null)
                        {
                            // Falls back to the 32-bit-on-64-bit redirected path before creating
                            // anything.
                            themeKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                            if (themeKey == null)
                            {
                                // Neither location exists, so the key is created under the native
                                // path and the Theme value is written into it.
                                themeKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon");
                                themeKey.SetValue("Theme", CForLaunchUp.m_Theme);
                            }

                            else
                                themeKey.SetValue("Theme", CForLaunchUp.m_Theme);

                        }
                        else
                            themeKey.SetValue("Theme", CForLaunchUp.m_Theme);
                        // Each branch leaves themeKey non-null with the value written, so Close
                        // runs in all three cases.
                        themeKey.Close();
                    }
                    catch (Exception e1)
                    {
                        // Log entry layout: timestamp, three underscores, message, newline, stack
                        // trace, then a separator line and blank lines.
                        String result = DateTime.Now.ToString() + "___" + e1.Message + "\n" + e1.StackTrace + "\n______________________________________\n\n\n";
                        WriteLog(result);
                    }

                    // ListData's item style is set only when gv_Data is non-null. FindResource
                    // throws if the key is missing, which the outer catch logs and which skips
                    // every later step.
                    if (gv_Data != null)
                        ListData.ItemContainerStyle = (Style)FindResource("ListViewItemStyle_Orange");
                    // SetResourceReference keeps a dynamic link to the resource, so the style
                    // follows later dictionary changes and a missing key does not throw.
                    if (btn_Add != null)
                        btn_Add.SetResourceReference(StyleProperty, "ButtonStyle_Orange");
                    if (btn_RemoveAll != null)
                        btn_RemoveAll.SetResourceReference(StyleProperty, "ButtonStyle_Orange");
                    if (btn_RemoveSel != null)
                        btn_RemoveSel.SetResourceReference(StyleProperty, "ButtonStyle_Orange");
                    if (docViewer != null)
                    {
                        // The search bar is a named part of the DocumentViewer template. It is
                        // looked up through the template because it is not exposed as a property.
                        var findBarHost = docViewer.Template.FindName("PART_FindToolBarHost", docViewer);
                        if (findBarHost != null)
                        {

                            // Content is read by reflection, and the result is cast with as, so a
                            // host whose content is not a ToolBar yields null and the next line
                            // throws into the outer catch.
                            var toolBar = findBarHost.GetType()
                                                         .GetProperty("Content")
                                                         .GetValue(findBarHost, null) as ToolBar;

                            // RGB 255,244,237 is the pale peach used as the light background
                            // throughout this theme.
                            toolBar.Background = new SolidColorBrush(Color.FromRgb(255, 244, 237));

                            // Hiding the overflow grid and zeroing the main panel margin keeps the
                            // search bar compact inside the viewer.
                            var overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
                            if (overflowGrid != null)
                                overflowGrid.Visibility = Visibility.Collapsed;
                            var mainPanelBorder = toolBar.Template.FindName("MainPanelBorder", toolBar) as FrameworkElement;
                            if (mainPanelBorder != null)
                            {
                                mainPanelBorder.Margin = new Thickness(0);
                            }
                            // The options menu and the find controls below are non-public instance
                            // fields read by reflection. If a field name is not found, GetField
                            // returns null, GetValue throws, and the outer catch ends the
                            // restyling.
                            var optionsMenu = (MenuItem)toolBar.GetType().GetField("OptionsMenuItem",
                                                         System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(toolBar);
                            optionsMenu.Height = 20;
                            // Replaces the menu header text with a small down-triangle glyph.
                            optionsMenu.Header = "▽";
                            optionsMenu.Background = new SolidColorBrush(Color.FromRgb(255, 244, 237));
                            optionsMenu.BorderThickness = new Thickness(0);
                            optionsMenu.Style = (Style)FindResource("MenuItemStyle_Orange");
                            // Each options item is cast to MenuItem; an item of any other type
                            // throws and stops the remaining styling.
                            for (int i = 0; i < optionsMenu.Items.Count; i++)
                            {
                                ((MenuItem)optionsMenu.Items[i]).Style = (Style)FindResource("MenuItemStyle_Orange");

                            }

                            var findNext = (Button)toolBar.GetType().GetField("FindNextButton",
                                         System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                                         .GetValue(toolBar);
                            if (findNext != null)
                                findNext.Style = (Style)FindResource("ButtonStyle_Orange");

                            var findPrev = (Button)toolBar.GetType().GetField("FindPreviousButton",
                                         System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                                         .GetValue(toolBar);
                            if (findPrev != null)
                                findPrev.Style = (Style)FindResource("ButtonStyle_Orange");

                            // Only the border colour of the search text box changes; RGB
                            // 249,182,131 is the theme's light orange accent.
                            var findBorder = (Border)toolBar.GetType().GetField("FindTextBoxBorder",
                                         System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                                         .GetValue(toolBar);
                            if (findBorder != null)
                                findBorder.BorderBrush = new SolidColorBrush(Color.FromRgb(249, 182, 131));

                            var findLabel = (Label)toolBar.GetType().GetField("FindTextLabel",
                                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                                        .GetValue(toolBar);
                            if (findLabel != null)
                                findLabel.Foreground = new SolidColorBrush(Color.FromRgb(249, 182, 131));
                        }
                        // The viewer's own style is applied after its template parts have been
                        // adjusted.
                        docViewer.SetResourceReference(StyleProperty, "DocumentViewerStyle_Orange");
                    }
                    // Clears the other theme toggles so only one appears selected; r_ToolBarPink
                    // is left checked.
                    if (r_ToolBarPurple != null)
                        r_ToolBarPurple.IsChecked = false;
                    if (r_ToolBarDark != null)
                        r_ToolBarDark.IsChecked = false;
                    if (r_ToolBarDefault != null)
                        r_ToolBarDefault.IsChecked = false;
                    if (r_ToolBarSkyBlue != null)
                        r_ToolBarSkyBlue.IsChecked = false;
                    // The document, preview and footer areas share the same light orange accent.
                    if (can_DocumentFile != null)
                        can_DocumentFile.Background = new SolidColorBrush(Color.FromRgb(249, 182, 131));
                    if (can_Preview != null)
                        can_Preview.Background = new SolidColorBrush(Color.FromRgb(249, 182, 131));
                    if (can_Footer != null)
                        can_Footer.Background = new SolidColorBrush(Color.FromRgb(249, 182, 131));
                    // RGB 137,77,21 is a dark brown that keeps the link readable against the light
                    // backgrounds.
                    if (hp_link != null)
                        hp_link.Foreground = new SolidColorBrush(Color.FromRgb(137, 77, 21));
                    if (lbl_Previewed_File != null)
                        lbl_Previewed_File.Foreground = new SolidColorBrush(Color.FromRgb(249, 182, 131));
                    // The action buttons get direct property values rather than a style reference:
                    // pale background with black text and border.
                    if (btn_Convert != null)
                    {

                        btn_Convert.Background = new SolidColorBrush(Color.FromRgb(255, 244, 237));
                        btn_Convert.Foreground = Brushes.Black;
                        btn_Convert.BorderBrush = Brushes.Black;
                    }
                    if (btn_Extract != null)
                    {

                        btn_Extract.Background = new SolidColorBrush(Color.FromRgb(255, 244, 237));
                        btn_Extract.Foreground = Brushes.Black;
                        btn_Extract.BorderBrush = Brushes.Black;
                    }
                    if (Button_HidePreview != null)
                    {

                        Button_HidePreview.Background = new SolidColorBrush(Color.FromRgb(255, 244, 237));
                        Button_HidePreview.Foreground = Brushes.Black;
                        Button_HidePreview.BorderBrush = Brushes.Black;
                    }
                    // Every top-level and theme menu entry is pointed at the same orange menu
                    // style; each is null-checked because a missing control is skipped, not fatal.
                    if (menu_LI != null)
                        menu_LI.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (m_File != null)
                        m_File.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (m_Help != null)
                        m_Help.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (m_View != null)
                        m_View.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (m_Tools != null)
                        m_Tools.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (menu_About != null)
                        menu_About.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (menu_ActiVate != null)
                        menu_ActiVate.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (menu_Add != null)
                        menu_Add.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (menu_Buy != null)
                        menu_Buy.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (menu_Dark != null)
                        menu_Dark.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (menu_Default != null)
                        menu_Default.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (menu_Exit != null)
                        menu_Exit.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (menu_Help != null)
                        menu_Help.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (menu_SkyBlue != null)
                        menu_SkyBlue.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (menu_show != null)
                        menu_show.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (menu_Settings != null)
                        menu_Settings.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (menu_Pink != null)
                        menu_Pink.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (menu_Purple != null)
                        menu_Purple.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (menu_Log != null)
                        menu_Log.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");
                    if (menu_PageBorder != null)
                        menu_PageBorder.SetResourceReference(StyleProperty, "MenuItemStyle_Orange");

                }
            }
            catch (Exception e1)
            {
                // Catches failures from the restyling steps, such as a missing resource or a
                // failed reflection lookup, and logs them in the same format; any step after the
                // failure is not applied.
                String result = DateTime.Now.ToString() + "___" + e1.Message + "\n" + e1.StackTrace + "\n______________________________________\n\n\n";
                WriteLog(result);
            }
        }
    }
}
