/*
 * Applies the "Default" colour theme to the main window and records the choice, both in a shared
 * launch setting and as a "Theme" value under a fixed registry key in HKEY_LOCAL_MACHINE. The work
 * happens in two passes: when the Default toolbar radio button is not yet checked, the method only
 * checks it and returns, and the restyling runs only when it is called with that button already
 * checked. Restyling touches the list, the buttons, the canvases, the menu items and, through
 * reflection, private parts of the document viewer's find toolbar. Any exception is turned into a
 * timestamped log entry rather than reaching the caller.
 */
namespace JalnoRa {
    using Microsoft.Win32;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    
    
    /// <summary>
    /// MainHomePage
    /// </summary>
    public partial class MainHomePage : System.Windows.Window {

        /// <summary>
        /// Default theme method of the tool
        /// </summary>
        public void funToSetDefaultTheme() //Default
        {
            // Failures anywhere below, including the reflection lookups inside the document viewer
            // block, land in the outer catch, so one failing step abandons every later styling
            // step.
            try
            {
                // The shared theme name is set before the radio-button check, so it reads
                // "Default" even on the call that only checks the button and returns.
                Kernel_Document_Converter.CForLaunchUp.m_Theme = "Default";
                // Unchecked or indeterminate (null) are both treated as not selected, because the
                // comparison is against false on a nullable bool.
                if (r_ToolBarDefault.IsChecked == false)
                {
                    r_ToolBarDefault.IsChecked = true;
                }
                else
                {
                    // Registry persistence has its own try/catch, so failing to save the theme is
                    // logged but the visual restyling below still runs.
                    try
                    {
                        // Opening with writable set to true needs write access to
                        // HKEY_LOCAL_MACHINE, and without it this throws instead of returning
                        // null.
                        RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);

                        if (rk == null)
                        {
                            // When the key is not under the plain SOFTWARE path, the 32-bit view
                            // under WOW6432Node is tried next.
                            rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);

                            if (rk == null)
                            {
                                // Neither location exists, so the key is created under the plain
                                // SOFTWARE path, not under WOW6432Node.
                                rk = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon");
                                rk.SetValue("Theme", Kernel_Document_Converter.CForLaunchUp.m_Theme);
                            }
                            else
                            {
                                rk.SetValue("Theme", Kernel_Document_Converter.CForLaunchUp.m_Theme);
                            }
                        }
                        else
                        {
                            rk.SetValue("Theme", Kernel_Document_Converter.CForLaunchUp.m_Theme);
                        }
                        // Close is reached only when every step above succeeded, because an
                        // exception jumps straight to the catch.
                        rk.Close();
                    }
                    catch (Exception er)
                    {
                        // Log entry layout: current time, "___", the message, a newline, the stack
                        // trace, a newline, a line of underscores, then three newlines as a gap
                        // before the next entry.
                        string strLog = DateTime.Now.ToString() + "___" + er.Message + '\n' + er.StackTrace + '\n' + @"______________________________________" + '\n' + '\n' + '\n';
                        WriteLog(strLog);
                    }


                    // FindResource resolves the style once and throws if the key is missing,
                    // unlike SetResourceReference used below, which keeps a live link to the
                    // resource key.
                    if (gv_Data != null)
                        ListData.ItemContainerStyle = (Style)FindResource("ListViewItemStyle_Default");
                    {
                        // SetResourceReference stores a dynamic reference, so the button follows
                        // later changes to "ButtonStyle_Default" in the resource dictionaries.
                        if (btn_Add != null)
                            btn_Add.SetResourceReference(Button.StyleProperty, "ButtonStyle_Default");
                    }
                    {
                        if (btn_RemoveAll != null)
                            btn_RemoveAll.SetResourceReference(Button.StyleProperty, "ButtonStyle_Default");
                    }
                    {
                        if (btn_RemoveSel != null)
                            btn_RemoveSel.SetResourceReference(Button.StyleProperty, "ButtonStyle_Default");
                    }
                    //IN DOC VIEWER
                    if (docViewer is not null)
                    {
                        // The find toolbar exists only inside the DocumentViewer template, so it
                        // is located by its template part name and not as a named field of this
                        // window.
                        var toolbarHost = docViewer.Template.FindName("PART_FindToolBarHost", docViewer);

                        if (toolbarHost != null)
                        {
                            // The host's Content is read through reflection by property name, and
                            // a content that is not a ToolBar makes this null, so the next line
                            // throws into the outer catch.
                            ToolBar findToolBar = toolbarHost.GetType().GetProperty("Content").GetValue(toolbarHost, null) as ToolBar;
                            // Light background (240, 247, 255), also used for the options menu and
                            // the action buttons further down.
                            findToolBar.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(240, 247, 255));
                            // Hiding the overflow grid and zeroing the panel margin are both
                            // optional: each is skipped when its template part is not found.
                            var overflowgrid = findToolBar.Template.FindName("OverflowGrid", findToolBar) as FrameworkElement;
                            if (overflowgrid != null)
                                overflowgrid.Visibility = Visibility.Collapsed;

                            var mainPanelBorder = findToolBar.Template.FindName("MainPanelBorder", findToolBar) as FrameworkElement;
                            if (mainPanelBorder != null)
                                mainPanelBorder.Margin = new Thickness();

                            // OptionsMenuItem is a non-public instance field of the toolbar class,
                            // and if GetField finds no such field it returns null, so GetValue
                            // throws and the outer catch ends the method.
                            MenuItem optionsMenuItem = (MenuItem)findToolBar.GetType().GetField("OptionsMenuItem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(findToolBar);
                            optionsMenuItem.Height = 20.0;
                            // The options header is replaced by a single down-triangle glyph at a
                            // fixed height of 20.
                            optionsMenuItem.Header = "▽";

                            optionsMenuItem.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(240, 247, 255));
                            optionsMenuItem.BorderThickness = new Thickness(0);
                            optionsMenuItem.Style = (Style)FindResource("MenuItemStyle_Default");
                            // Every item in the options menu is cast to MenuItem, so any item of
                            // another type raises an InvalidCastException into the outer catch.
                            for (int i = 0; i < optionsMenuItem.Items.Count; i++)
                            {
                                ((MenuItem)optionsMenuItem.Items[i]).Style = (Style)FindResource("MenuItemStyle_Default");
                            }

                            //Button - FindNextButton
                            var FindNextButton = (Button)findToolBar.GetType().GetField("FindNextButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(findToolBar);
                            // The null test covers a field whose value is null, but not a missing
                            // field, which already failed on the reflection call above.
                            if (FindNextButton != null)
                                FindNextButton.Style = (Style)FindResource("ButtonStyle_Default");
                            //Button - FindPreviousButton
                            var FindPreviousButton = (Button)findToolBar.GetType().GetField("FindPreviousButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(findToolBar);
                            if (FindPreviousButton != null)
                                FindPreviousButton.Style = (Style)FindResource("ButtonStyle_Default");

                            // The search box border and its label take the accent colour (41, 128,
                            // 185), the same one used for the canvases below.
                            var FindTextBoxBorder = (System.Windows.Controls.Border)findToolBar.GetType().GetField("FindTextBoxBorder", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(findToolBar);
                            if (FindTextBoxBorder != null)
                                FindTextBoxBorder.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(41, 128, 185));

                            var FindTextLabel = (Label)findToolBar.GetType().GetField("FindTextLabel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(findToolBar);
                            if (FindTextLabel != null)
                                FindTextLabel.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(41, 128, 185));
                        }

                        // The viewer's own style is linked by resource key after the find-toolbar
                        // edits, which were made on the template instance that is already applied.
                        docViewer.SetResourceReference(DocumentViewer.StyleProperty, "DocumentViewerStyle_Default");
                    }
                    // The four other theme radio buttons are cleared so that only Default stays
                    // checked.
                    if (r_ToolBarPurple != null)
                        r_ToolBarPurple.IsChecked = false;
                    if (r_ToolBarDark != null)
                        r_ToolBarDark.IsChecked = false;
                    if (r_ToolBarPink != null)
                        r_ToolBarPink.IsChecked = false;
                    if (r_ToolBarSkyBlue != null)
                        r_ToolBarSkyBlue.IsChecked = false;

                    // The three canvas areas take the accent colour (41, 128, 185) as their
                    // background, and the link text turns white on top of it.
                    if (can_DocumentFile != null)
                        can_DocumentFile.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(41, 128, 185));
                    if (can_Preview != null)
                        can_Preview.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(41, 128, 185));
                    if (can_Footer != null)
                        can_Footer.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(41, 128, 185));
                    if (hp_link != null)
                        hp_link.Foreground = Brushes.White;
                    if (lbl_Previewed_File != null)
                        lbl_Previewed_File.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(41, 128, 185));
                    // Convert, Hide Preview and Extract each get the light background with black
                    // text and border, and each is set directly, not through a style.
                    if (btn_Convert != null)
                    {
                        btn_Convert.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(240, 247, 255));
                        btn_Convert.Foreground = Brushes.Black;
                        btn_Convert.BorderBrush = Brushes.Black;
                    }
                    if (Button_HidePreview != null)
                    {
                        Button_HidePreview.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(240, 247, 255));
                        Button_HidePreview.Foreground = Brushes.Black;
                        Button_HidePreview.BorderBrush = Brushes.Black;
                    }
                    if (btn_Extract != null)
                    {
                        btn_Extract.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(240, 247, 255));
                        btn_Extract.Foreground = Brushes.Black;
                        btn_Extract.BorderBrush = Brushes.Black;
                    }
                    // Every menu item below is linked to "MenuItemStyle_Default" by resource key
                    // and skipped only when its field is null.
                    if (menu_LI != null)
                        menu_LI.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (m_File != null)
                        m_File.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (m_Help != null)
                        m_Help.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (m_View != null)
                        m_View.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (m_Tools != null)
                        m_Tools.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (menu_About != null)
                        menu_About.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (menu_ActiVate != null)
                        menu_ActiVate.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (menu_Add != null)
                        menu_Add.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (menu_Buy != null)
                        menu_Buy.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (menu_Dark != null)
                        menu_Dark.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (menu_Default != null)
                        menu_Default.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (menu_Exit != null)
                        menu_Exit.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (menu_Help != null)
                        menu_Help.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (menu_SkyBlue != null)
                        menu_SkyBlue.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (menu_show != null)
                        menu_show.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (menu_Settings != null)
                        menu_Settings.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (menu_Pink != null)
                        menu_Pink.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (menu_Purple != null)
                        menu_Purple.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (menu_Log != null)
                        menu_Log.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                    if (menu_PageBorder != null)
                        menu_PageBorder.SetResourceReference(MenuItem.StyleProperty, "MenuItemStyle_Default");
                }
            }
            catch (Exception ex)
            {
                // Same log layout as the registry catch, and the exception is not rethrown, so
                // callers cannot tell whether the theme was fully applied.
                string strLog = DateTime.Now.ToString() + "___" + ex.Message + '\n' + ex.StackTrace + '\n' + @"______________________________________" + '\n' + '\n' + '\n';
                WriteLog(strLog);
            }
        }
    }
}
