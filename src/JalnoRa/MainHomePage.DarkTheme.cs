/*
 * Switches the main window to the dark theme: it records the choice in a shared launch setting,
 * saves it under a machine-wide registry key and restyles the window's controls. The method works
 * in two passes. On a call where the dark toolbar option is unchecked, it only checks that option
 * and returns. The registry write and restyling happen only on a call made while the option is
 * already checked. Errors in the registry step are logged and styling continues; any other
 * exception stops the method and is logged the same way.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Kernel_Document_Converter;

namespace JalnoRa
{
    public partial class MainHomePage : Window
    {
        public void funToSetDarkTheme()
        {
            try
            {
                // The theme name is stored before the branch, so even the first pass, which only
                // checks the option, leaves the shared setting at "Dark".
                CForLaunchUp.m_Theme = "Dark";

                // Comparing with false rather than using ! means a null (indeterminate) IsChecked
                // is treated as already checked, so the styling branch runs.
                if (r_ToolBarDark.IsChecked == false)
                {
                    r_ToolBarDark.IsChecked = true;
                }
                else
                {
                    // The registry update has its own try, so a failed write (for example, no
                    // permission under LocalMachine) is logged and the visual restyling below
                    // still runs.
                    try
                    {
                        //  Update the registry key value
                        RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                        // Open for writing under the native path first. If that key is missing,
                        // try the WOW6432Node path. If both are missing, create the key under the
                        // native path. In every case the "Theme" value becomes the current theme
                        // name.
                        if (rk == null)
                        {
                            rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon", true);
                            if (rk == null)
                            {
                                rk = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\OBVEZA0C5A-974A-4F4S-973H-DOCFEB90FDD993UDEVK0102THCon");
                                rk.SetValue("Theme", CForLaunchUp.m_Theme);
                            }
                            else
                            {
                                rk.SetValue("Theme", CForLaunchUp.m_Theme);
                            }
                        }
                        else
                        {
                            rk.SetValue("Theme", CForLaunchUp.m_Theme);
                        }
                        // Closed on the success path only; if SetValue throws, control jumps to
                        // the catch before this line.
                        rk.Close();
                    }
                    catch (Exception ex)
                    {
                        // Log entry layout: local timestamp, "___", the message, the stack trace,
                        // then a separator line and blank lines so entries stand apart in the log.
                        string err2 = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                        WriteLog(err2);
                    }

                    // FindResource takes a one-time snapshot of the style and throws if the key is
                    // absent. The SetResourceReference calls below instead follow later changes to
                    // the resource.
                    if (gv_Data != null) ListData.ItemContainerStyle = ((Style)FindResource("ListViewItemStyle_Dark"));
                    if (btn_Add != null) btn_Add.SetResourceReference(FrameworkElement.StyleProperty, "ButtonStyle_Dark");
                    if (btn_RemoveAll != null) btn_RemoveAll.SetResourceReference(FrameworkElement.StyleProperty, "ButtonStyle_Dark");
                    if (btn_RemoveSel != null) btn_RemoveSel.SetResourceReference(FrameworkElement.StyleProperty, "ButtonStyle_Dark");
                    // The find bar inside the DocumentViewer is not exposed publicly, so it is
                    // reached through the template part and reflection. Any failure here falls
                    // through to the outer catch and skips the rest of the restyling.
                    if (docViewer != null)
                    {
                        object findToolBarObj = docViewer.Template.FindName("PART_FindToolBarHost", docViewer);

                        if (findToolBarObj != null)
                        {
                            // The template part is a host control; its Content property, read by
                            // reflection, holds the actual find ToolBar.
                            ToolBar findToolBar = findToolBarObj.GetType().GetProperty("Content").GetValue(findToolBarObj, null) as ToolBar;

                            // Light grey (RGB 240,240,240) gives the find bar a fixed background
                            // regardless of the document viewer style set afterwards.
                            findToolBar.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(240, 240, 240));

                            // Hiding the overflow grid removes the toolbar's overflow toggle, and
                            // zeroing the main border margin lets the bar sit flush.
                            FrameworkElement overflowPanel = findToolBar.Template.FindName("OverflowGrid", findToolBar) as FrameworkElement;
                            if (overflowPanel != null)
                            {
                                overflowPanel.Visibility = Visibility.Collapsed;
                            }
                            FrameworkElement mainPanelBorderPanel = findToolBar.Template.FindName("MainPanelBorder", findToolBar) as FrameworkElement;
                            if (mainPanelBorderPanel != null)
                            {
                                mainPanelBorderPanel.Margin = new Thickness(0);
                            }

                            // OptionsMenuItem is a non-public instance field of the find toolbar.
                            // Its header is replaced with a small triangle glyph, and the same
                            // menu style is applied to it and to each child.
                            System.Windows.Controls.MenuItem menu = (System.Windows.Controls.MenuItem)findToolBar.GetType().GetField("OptionsMenuItem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(findToolBar);
                            menu.Height = 20;
                            menu.Header = "▽";
                            menu.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(240, 240, 240));
                            menu.BorderThickness = new Thickness(0);
                            menu.Style = ((Style)FindResource("MenuItemStyle_Dark"));
                            // Each child is cast to MenuItem, so a child of any other type throws
                            // and ends the method through the outer catch.
                            for (int i = 0; i < menu.Items.Count; i++)
                            {
                                ((System.Windows.Controls.MenuItem)menu.Items[i]).Style = ((Style)FindResource("MenuItemStyle_Dark"));
                            }
                            // The next, previous, text-box border and label fields are read the
                            // same way. Each is restyled only when the field holds a non-null
                            // control.
                            Button nextButton = (Button)findToolBar.GetType().GetField("FindNextButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(findToolBar);
                            if (nextButton != null)
                            {
                                nextButton.Style = ((Style)FindResource("ButtonStyle_Dark"));
                                nextButton.BorderThickness = new Thickness(0);
                            }
                            Button preButton = (Button)findToolBar.GetType().GetField("FindPreviousButton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(findToolBar);
                            if (preButton != null)
                            {
                                preButton.Style = ((Style)FindResource("ButtonStyle_Dark"));
                                preButton.BorderThickness = new Thickness(0);
                            }
                            Border findTextBoxBorder = (Border)findToolBar.GetType().GetField("FindTextBoxBorder", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(findToolBar);
                            if (findTextBoxBorder != null)
                            {
                                // Dark grey (RGB 66,66,66) matches the panel backgrounds set
                                // further down.
                                findTextBoxBorder.BorderBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(66, 66, 66));
                            }
                            Label findLabel = (Label)findToolBar.GetType().GetField("FindTextLabel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(findToolBar);
                            if (findLabel != null)
                            {
                                findLabel.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(66, 66, 66));
                            }
                        }
                        // The viewer style is applied after the find bar tweaks. It is set by
                        // resource reference, so it follows any later replacement of that
                        // resource.
                        docViewer.SetResourceReference(FrameworkElement.StyleProperty, "DocumentViewerStyle_Dark");
                    }
                    // Clearing the other theme options leaves the dark option as the only one
                    // checked.
                    if (r_ToolBarPurple != null) r_ToolBarPurple.IsChecked = false;
                    if (r_ToolBarDefault != null) r_ToolBarDefault.IsChecked = false;
                    if (r_ToolBarPink != null) r_ToolBarPink.IsChecked = false;
                    if (r_ToolBarSkyBlue != null) r_ToolBarSkyBlue.IsChecked = false;
                    // Canvases and the footer get the dark grey background. The link text turns
                    // white, and the previewed-file label uses the same dark grey as its
                    // foreground.
                    if (can_DocumentFile != null) can_DocumentFile.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(66, 66, 66));
                    if (can_Preview != null) can_Preview.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(66, 66, 66));
                    if (hp_link != null) hp_link.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
                    if (can_Footer != null) can_Footer.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(66, 66, 66));
                    if (lbl_Previewed_File != null) lbl_Previewed_File.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(66, 66, 66));
                    // The three action buttons are set directly to a light grey background with
                    // black text and border, not through a style resource.
                    if (btn_Convert != null)
                    {
                        btn_Convert.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(240, 240, 240));
                        btn_Convert.Foreground = System.Windows.Media.Brushes.Black;
                        btn_Convert.BorderBrush = System.Windows.Media.Brushes.Black;
                    }
                    if (btn_Extract != null)
                    {
                        btn_Extract.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(240, 240, 240));
                        btn_Extract.Foreground = System.Windows.Media.Brushes.Black;
                        btn_Extract.BorderBrush = System.Windows.Media.Brushes.Black;
                    }
                    if (Button_HidePreview != null)
                    {
                        Button_HidePreview.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(240, 240, 240));
                        Button_HidePreview.Foreground = System.Windows.Media.Brushes.Black;
                        Button_HidePreview.BorderBrush = System.Windows.Media.Brushes.Black;
                    }

                    //MenuItem holder.
                    if (menu_LI != null) menu_LI.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    // Every top-level and theme menu item is pointed at the dark menu style by
                    // resource reference. Each is null-checked, so a missing element is skipped
                    // instead of throwing.
                    if (m_File != null) m_File.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (m_Help != null) m_Help.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (m_View != null) m_View.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (m_Tools != null) m_Tools.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (menu_About != null) menu_About.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (menu_ActiVate != null) menu_ActiVate.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (menu_Add != null) menu_Add.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (menu_Buy != null) menu_Buy.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (menu_Dark != null) menu_Dark.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (menu_Default != null) menu_Default.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (menu_Exit != null) menu_Exit.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (menu_Help != null) menu_Help.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (menu_SkyBlue != null) menu_SkyBlue.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (menu_show != null) menu_show.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (menu_Settings != null) menu_Settings.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (menu_Pink != null) menu_Pink.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (menu_Purple != null) menu_Purple.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (menu_Log != null) menu_Log.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                    if (menu_PageBorder != null) menu_PageBorder.SetResourceReference(FrameworkElement.StyleProperty, "MenuItemStyle_Dark");
                }
            }
            catch (Exception ex)
            {
                // Same log format as the registry handler; reaching here means the steps after the
                // failing one were not applied.
                string err = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n______________________________________\n\n\n";
                WriteLog(err);
            }
        }
    }
}
