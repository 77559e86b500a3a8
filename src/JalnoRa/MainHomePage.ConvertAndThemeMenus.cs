/*
 * Handles the main window's Convert command and its theme-switching ribbon and menu items. Convert
 * collects the checked documents and lets a password step drop locked ones. It then counts how
 * many are new against a usage quota held in CForLaunchUp, which is either a paid total or a fixed
 * free credit of 50, matching files by path plus size. It then closes the open document, shows the
 * conversion-type dialog modally and reloads the last document. Every theme handler buffers
 * l_FileList, clears it, closes the document, applies a theme, reloads the document and re-adds
 * each item through funToChangeIcon. Each handler catches every exception and writes it through
 * WriteLog instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Xml.Serialization;
using Microsoft.Win32;
using Kernel_Document_Converter;

namespace JalnoRa
{
    /// <summary>
    /// Interaction logic for MainHomePage
    /// </summary>
    public partial class MainHomePage : Window
    {
        /// <summary>
        /// Runs its gates in a fixed order: a non-empty list, a checked selection, password
        /// verification, the quota check, then conversion. Any gate that fails returns early with
        /// nothing converted. The quota check only counts and asks here; neither used-file set is
        /// modified in this method.
        /// </summary>
        private void btn_Convert_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty l_FileList stops the click before any selection or licence state is
                // touched.
                if (l_FileList.Count <= 0)
                {
                    MessageBox.Show(this, "Add at least one document to proceed.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // Both static flags are reset at the start of every run because they outlive a
                // single click. m_IntStatus is read back after the warning dialog closes, so a
                // value left from an earlier run would otherwise decide this one.
                LicenseConsumedWarning.m_IntStatus = 0;
                Convert_Process.m_SkipAdditional = false;

                List<string> l_Selected = new List<string>();
                // FindCheckedNodes fills the list passed to it, so the count afterwards is the
                // number of checked documents, which can be smaller than l_FileList.Count.
                FindCheckedNodes(l_Selected);
                if (l_Selected.Count <= 0)
                {
                    MessageBox.Show(this, "Please select at least one document to continue.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // Cleared before funToVerifyPassword so that only that call can set it. When it
                // ends up true, funToReturnAfterSkip supplies a new selection without the skipped
                // entries.
                Add_Source_Passwords.m_boolSkip_Locked = false;
                if (funToVerifyPassword(l_Selected) == true)
                {
                    if (Add_Source_Passwords.m_boolSkip_Locked)
                    {
                        l_Selected = funToReturnAfterSkip(l_Selected);
                    }
                    // Skipping can remove every entry. For example, two selected files that are
                    // both skipped leave a count of zero and end the click here.
                    if (l_Selected.Count <= 0)
                    {
                        MessageBox.Show(this, "Please reverify/add selected files to process.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                    // nNewFiles starts as the whole selection and drops by one for each file
                    // already recorded as used. nDuplicateFiles counts those same files.
                    int nNewFiles = l_Selected.Count;
                    int nDuplicateFiles = 0;

                    // Paid branch, taken only when the copy is neither free nor expired. Free and
                    // expired copies both fall to the fixed credit of 50 below.
                    if (CForLaunchUp.m_bFreeVersion == false && CForLaunchUp.m_bExpiredVersion == false)
                    {
                        if (CForLaunchUp.m_UsedFiles.Count > 0)
                        {
                            foreach (string file in l_Selected)
                            {
                                if (File.Exists(file))
                                {
                                    // The key joins path and byte length. For example, report.docx
                                    // at 2048 bytes gives "report.docx_2048", so the same path at
                                    // a different size counts as new. A selected path that no
                                    // longer exists is never matched and stays counted as new.
                                    string strKey = file + "_" + new FileInfo(file).Length.ToString();
                                    if (CForLaunchUp.m_UsedFiles.Contains(strKey))
                                    {
                                        nDuplicateFiles++;
                                        nNewFiles--;
                                    }
                                }
                            }
                        }

                        // Worked example: m_nTotalSource of 100 with 98 used leaves 2. Five
                        // selected files with one duplicate give 4 new, which exceeds 2, so the
                        // warning dialog opens. When new files are equal to or fewer than the
                        // remaining count, no dialog appears and conversion proceeds.
                        int nRemaining = CForLaunchUp.m_nTotalSource - CForLaunchUp.m_UsedFiles.Count;
                        if (nNewFiles > nRemaining)
                        {
                            // The hard stop applies only when nothing is left and every selected
                            // file is new. With at least one duplicate, the warning dialog is
                            // shown instead, even at zero remaining.
                            if (nRemaining == 0 && nDuplicateFiles == 0)
                            {
                                if (MessageBox.Show(this, "License limit exceeded. Please upgrade the license.\nDo you want to buy?", CForLaunchUp.m_AppNameView, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                                {
                                    funToOpenUpgradePage();
                                }
                                return;
                            }

                            // The warning dialog only displays these figures as text. The user's
                            // choice comes back through the static m_IntStatus: 2 opens the
                            // upgrade page, 1 continues and any other value cancels.
                            LicenseConsumedWarning lconsume = new LicenseConsumedWarning();
                            lconsume.str_Alloted = CForLaunchUp.m_nTotalSource.ToString();
                            lconsume.str_Consumed = CForLaunchUp.m_UsedFiles.Count.ToString();
                            lconsume.str_Remaining = nRemaining.ToString();
                            lconsume.str_Requested = "New: " + nNewFiles.ToString() + " Duplicate: " + nDuplicateFiles.ToString();
                            lconsume.Owner = this;
                            lconsume.ShowDialog();
                            if (LicenseConsumedWarning.m_IntStatus == 2)
                            {
                                funToOpenUpgradePage();
                                return;
                            }
                            // If the dialog leaves the value reset at the start of the click, 0,
                            // this branch cancels the conversion.
                            if (LicenseConsumedWarning.m_IntStatus != 1)
                            {
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Free or expired copy: the same duplicate count runs against
                        // m_UsedFilesFree instead of m_UsedFiles.
                        if (CForLaunchUp.m_UsedFilesFree.Count > 0)
                        {
                            foreach (string file in l_Selected)
                            {
                                if (File.Exists(file))
                                {
                                    string strKey = file + "_" + new FileInfo(file).Length.ToString();
                                    if (CForLaunchUp.m_UsedFilesFree.Contains(strKey))
                                    {
                                        nDuplicateFiles++;
                                        nNewFiles--;
                                    }
                                }
                            }
                        }

                        // The free credit is fixed at 50. For example, 47 used leaves 3; selecting
                        // 4 new files exceeds it and shows the warning, while selecting 3 does
                        // not.
                        int nRemaining = 50 - CForLaunchUp.m_UsedFilesFree.Count;
                        if (nNewFiles > nRemaining)
                        {
                            if (nRemaining == 0 && nDuplicateFiles == 0)
                            {
                                if (MessageBox.Show(this, "License limit exceeded. Please upgrade the license.\nDo you want to buy?", CForLaunchUp.m_AppNameView, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                                {
                                    funToOpenUpgradePage();
                                }
                                return;
                            }

                            LicenseConsumedWarning lconsume = new LicenseConsumedWarning();
                            // Alloted is shown as descriptive text here instead of a number.
                            lconsume.str_Alloted = "50 Free Credit";
                            lconsume.str_Consumed = CForLaunchUp.m_UsedFilesFree.Count.ToString();
                            lconsume.str_Remaining = nRemaining.ToString();
                            lconsume.str_Requested = "New: " + nNewFiles.ToString() + " Duplicate: " + nDuplicateFiles.ToString();
                            lconsume.Owner = this;
                            lconsume.ShowDialog();
                            if (LicenseConsumedWarning.m_IntStatus == 2)
                            {
                                funToOpenUpgradePage();
                                return;
                            }
                            if (LicenseConsumedWarning.m_IntStatus != 1)
                            {
                                return;
                            }
                        }
                        else
                        {
                            // Unlike the paid branch, a free or expired copy within its credit
                            // still sees PremiumInfoDialog on every convert. Its static status is
                            // reset first and read after the modal dialog closes: 1 continues, 2
                            // opens the upgrade page, 3 opens activation and anything else
                            // cancels.
                            PremiumInfoDialog.m_IntStatus = 0;
                            PremiumInfoDialog premiumInfo = new PremiumInfoDialog();
                            premiumInfo.Owner = this;
                            premiumInfo.ShowDialog();
                            if (PremiumInfoDialog.m_IntStatus != 1)
                            {
                                if (PremiumInfoDialog.m_IntStatus == 2)
                                {
                                    funToOpenUpgradePage();
                                    return;
                                }
                                if (PremiumInfoDialog.m_IntStatus == 3)
                                {
                                    try
                                    {
                                        // After activation the licence flags are read again, and
                                        // the Buy menu is hidden when the copy is no longer free
                                        // or is expired. The method still returns afterwards, so
                                        // the user clicks Convert again and the updated flags pick
                                        // the branch.
                                        Activation activation = new Activation();
                                        activation.Owner = this;
                                        activation.ShowDialog();
                                        if (CForLaunchUp.m_bFreeVersion == false || CForLaunchUp.m_bExpiredVersion == true)
                                        {
                                            menu_Buy.Visibility = Visibility.Collapsed;
                                        }
                                    }
                                    catch (Exception ec0)
                                    {
                                        // Activation failures are logged here and kept from the
                                        // outer catch; the method then returns as for any other
                                        // status.
                                        string strCrashLog = DateTime.Now.ToString() + "___" + ec0.Message + "\n" + ec0.StackTrace + "\n" + "______________________________________\n\n\n";
                                        WriteLog(strCrashLog);
                                    }
                                }
                                return;
                            }
                        }
                    }

                    // m_List receives the final selection after password skipping and quota
                    // checks, and it is set before the conversion-type dialog opens.
                    m_List = l_Selected;
                }
                else
                {
                    // A false result from funToVerifyPassword ends the click without any message
                    // from this method.
                    return;
                }

                // The open document is closed before the modal dialog. funToLoadLastDoc runs only
                // after ShowDialog returns, whatever the dialog's outcome.
                FunToCloseDoc();
                Convert_Type_Selection exWindow = new Convert_Type_Selection();
                exWindow.Owner = this;
                exWindow.ShowDialog();

                funToLoadLastDoc();
            }
            catch (Exception ec0)
            {
                // Any exception in the flow, dialogs included, ends the click with only this log
                // entry: a timestamp, the message, the stack trace and a separator line.
                string strCrashLog = DateTime.Now.ToString() + "___" + ec0.Message + "\n" + ec0.StackTrace + "\n" + "______________________________________\n\n\n";
                WriteLog(strCrashLog);
            }
        }

        /// <summary>
        /// Opens the upgrade web page. It is called from every path where the user chooses to
        /// upgrade, and each caller returns afterwards.
        /// </summary>
        private void funToOpenUpgradePage()
        {
            try
            {
                ProcessStartInfo sInfo = new ProcessStartInfo("https://store.example/document-converter/#Upgrade");
                // Shell execution lets Process.Start pass a web address to its registered handler;
                // without it the address would be treated as a program path and the start would
                // fail.
                sInfo.UseShellExecute = true;
                Process.Start(sInfo);
            }
            catch (Exception ex)
            {
                // A launch failure is logged and not rethrown, so callers still reach their own
                // return.
                string strCrashLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n\n\n";
                WriteLog(strCrashLog);
            }
        }



        #region MENU_EVENTS

        /// <summary>
        /// Ribbon default theme. With documents listed, items are buffered, the list is cleared,
        /// the document closed, the theme applied and the last document reloaded, then every item
        /// is re-added. With a null or empty list, only the theme is applied and no document is
        /// closed or reloaded.
        /// </summary>
        private void r_ToolBarDefault_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (l_FileList != null && l_FileList.Count > 0)
                {
                    // The copy is needed because l_FileList is cleared next and refilled in a
                    // loop. Adding to l_FileList while looping over it would throw. The buffer
                    // holds the same Item references.
                    ObservableCollection<Item> l_TempList = new ObservableCollection<Item>();
                    foreach (Item itemToken in l_FileList)
                    {
                        l_TempList.Add(itemToken);
                    }
                    l_FileList.Clear();

                    FunToCloseDoc();
                    funToSetDefaultTheme();
                    funToLoadLastDoc();

                    foreach (Item itemToken in l_TempList)
                    {
                        // Each item is replaced by whatever funToChangeIcon returns, one per
                        // buffered item, so the list ends with the same count and order as before
                        // the switch.
                        l_FileList.Add(funToChangeIcon(itemToken));
                    }
                }
                else
                {
                    funToSetDefaultTheme();
                }
            }
            catch (Exception ex)
            {
                // An exception after the Clear above skips the re-add loop, leaving l_FileList as
                // it was at that point.
                string strCrashLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n\n\n";
                WriteLog(strCrashLog);
            }
        }

        /// <summary>
        /// Ribbon purple item. It applies funToSetFuchsiaTheme in the same buffer, clear, close,
        /// theme, reload and re-add order as the default handler.
        /// </summary>
        private void r_ToolBarPurple_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (l_FileList != null && l_FileList.Count > 0)
                {
                    ObservableCollection<Item> l_TempList = new ObservableCollection<Item>();
                    foreach (Item itemToken in l_FileList)
                    {
                        l_TempList.Add(itemToken);
                    }
                    l_FileList.Clear();

                    FunToCloseDoc();
                    funToSetFuchsiaTheme();
                    funToLoadLastDoc();
                    foreach (Item itemToken in l_TempList)
                    {
                        l_FileList.Add(funToChangeIcon(itemToken));
                    }
                }
                else
                {
                    funToSetFuchsiaTheme();
                }
            }
            catch (Exception ex)
            {
                string strCrashLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n\n\n";
                WriteLog(strCrashLog);
            }
        }

        /// <summary>
        /// Ribbon sky-blue item. The theme comes from funToSetGreenTheme, the same call
        /// menu_SkyBlue_Click makes.
        /// </summary>
        private void r_ToolBarSkyBlue_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (l_FileList != null && l_FileList.Count > 0)
                {
                    ObservableCollection<Item> l_TempList = new ObservableCollection<Item>();
                    foreach (Item itemToken in l_FileList)
                    {
                        l_TempList.Add(itemToken);
                    }
                    l_FileList.Clear();

                    FunToCloseDoc();
                    funToSetGreenTheme();
                    funToLoadLastDoc();
                    foreach (Item itemToken in l_TempList)
                    {
                        l_FileList.Add(funToChangeIcon(itemToken));
                    }
                }
                else
                {
                    funToSetGreenTheme();
                }
            }
            catch (Exception ex)
            {
                string strCrashLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n\n\n";
                WriteLog(strCrashLog);
            }
        }

        /// <summary>
        /// Ribbon dark item. It shares funToSetDarkTheme with menu_Dark_Click, so both entry points
        /// end in the same theme.
        /// </summary>
        private void r_ToolBarDark_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (l_FileList != null && l_FileList.Count > 0)
                {
                    ObservableCollection<Item> l_TempList = new ObservableCollection<Item>();
                    foreach (Item itemToken in l_FileList)
                    {
                        l_TempList.Add(itemToken);
                    }
                    l_FileList.Clear();

                    FunToCloseDoc();
                    funToSetDarkTheme();
                    funToLoadLastDoc();
                    foreach (Item itemToken in l_TempList)
                    {
                        l_FileList.Add(funToChangeIcon(itemToken));
                    }
                }
                else
                {
                    funToSetDarkTheme();
                }
            }
            catch (Exception ex)
            {
                string strCrashLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n\n\n";
                WriteLog(strCrashLog);
            }
        }

        /// <summary>
        /// Ribbon pink item. It applies funToSetOrangeTheme, as menu_Pink_Click does.
        /// </summary>
        private void r_ToolBarPink_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (l_FileList != null && l_FileList.Count > 0)
                {
                    ObservableCollection<Item> l_TempList = new ObservableCollection<Item>();
                    foreach (Item itemToken in l_FileList)
                    {
                        l_TempList.Add(itemToken);
                    }
                    l_FileList.Clear();

                    FunToCloseDoc();
                    funToSetOrangeTheme();
                    funToLoadLastDoc();
                    foreach (Item itemToken in l_TempList)
                    {
                        l_FileList.Add(funToChangeIcon(itemToken));
                    }
                }
                else
                {
                    funToSetOrangeTheme();
                }
            }
            catch (Exception ex)
            {
                string strCrashLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n\n\n";
                WriteLog(strCrashLog);
            }
        }

        /// <summary>
        /// Menu counterpart of r_ToolBarSkyBlue_Checked, with the same steps and the same
        /// funToSetGreenTheme call.
        /// </summary>
        private void menu_SkyBlue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (l_FileList != null && l_FileList.Count > 0)
                {
                    ObservableCollection<Item> l_TempList = new ObservableCollection<Item>();
                    foreach (Item itemToken in l_FileList)
                    {
                        l_TempList.Add(itemToken);
                    }
                    l_FileList.Clear();
                    // The close, theme change and reload all happen while the list is empty, so it
                    // is refilled only after the theme call has finished.
                    FunToCloseDoc();
                    funToSetGreenTheme();
                    funToLoadLastDoc();
                    foreach (Item itemToken in l_TempList)
                    {
                        l_FileList.Add(funToChangeIcon(itemToken));
                    }
                }
                else
                {
                    funToSetGreenTheme();
                }
            }
            catch (Exception ex)
            {
                string strCrashLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n\n\n";
                WriteLog(strCrashLog);
            }
        }

        /// <summary>
        /// Menu counterpart of r_ToolBarDark_Checked. Only a non-empty list triggers the document
        /// close and reload.
        /// </summary>
        private void menu_Dark_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (l_FileList != null && l_FileList.Count > 0)
                {
                    ObservableCollection<Item> l_TempList = new ObservableCollection<Item>();
                    foreach (Item itemToken in l_FileList)
                    {
                        l_TempList.Add(itemToken);
                    }
                    l_FileList.Clear();
                    FunToCloseDoc();
                    funToSetDarkTheme();
                    funToLoadLastDoc();
                    foreach (Item itemToken in l_TempList)
                    {
                        l_FileList.Add(funToChangeIcon(itemToken));
                    }
                }
                else
                {
                    funToSetDarkTheme();
                }
            }
            catch (Exception ex)
            {
                string strCrashLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n\n\n";
                WriteLog(strCrashLog);
            }
        }

        /// <summary>
        /// Menu counterpart of r_ToolBarPink_Checked, applying funToSetOrangeTheme.
        /// </summary>
        private void menu_Pink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (l_FileList != null && l_FileList.Count > 0)
                {
                    ObservableCollection<Item> l_TempList = new ObservableCollection<Item>();
                    foreach (Item itemToken in l_FileList)
                    {
                        l_TempList.Add(itemToken);
                    }
                    l_FileList.Clear();

                    FunToCloseDoc();
                    funToSetOrangeTheme();
                    funToLoadLastDoc();
                    foreach (Item itemToken in l_TempList)
                    {
                        l_FileList.Add(funToChangeIcon(itemToken));
                    }
                }
                else
                {
                    funToSetOrangeTheme();
                }
            }
            catch (Exception ex)
            {
                string strCrashLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n\n\n";
                WriteLog(strCrashLog);
            }
        }

        /// <summary>
        /// Menu counterpart of r_ToolBarPurple_Checked, applying funToSetFuchsiaTheme.
        /// </summary>
        private void menu_Purple_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (l_FileList != null && l_FileList.Count > 0)
                {
                    ObservableCollection<Item> l_TempList = new ObservableCollection<Item>();
                    foreach (Item itemToken in l_FileList)
                    {
                        l_TempList.Add(itemToken);
                    }
                    l_FileList.Clear();
                    FunToCloseDoc();
                    funToSetFuchsiaTheme();
                    funToLoadLastDoc();
                    foreach (Item itemToken in l_TempList)
                    {
                        l_FileList.Add(funToChangeIcon(itemToken));
                    }
                }
                else
                {
                    funToSetFuchsiaTheme();
                }
            }
            catch (Exception ex)
            {
                string strCrashLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n\n\n";
                WriteLog(strCrashLog);
            }
        }

        /// <summary>
        /// Menu counterpart of r_ToolBarDefault_Checked, applying funToSetDefaultTheme.
        /// </summary>
        private void menu_Default_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (l_FileList != null && l_FileList.Count > 0)
                {
                    ObservableCollection<Item> l_TempList = new ObservableCollection<Item>();
                    foreach (Item itemToken in l_FileList)
                    {
                        l_TempList.Add(itemToken);
                    }
                    l_FileList.Clear();

                    FunToCloseDoc();
                    funToSetDefaultTheme();
                    // funToLoadLastDoc runs after the theme call in every handler, so the reload
                    // starts once the theme methods have returned.
                    funToLoadLastDoc();
                    foreach (Item itemToken in l_TempList)
                    {
                        l_FileList.Add(funToChangeIcon(itemToken));
                    }
                }
                else
                {
                    funToSetDefaultTheme();
                }
            }
            catch (Exception ex)
            {
                string strCrashLog = DateTime.Now.ToString() + "___" + ex.Message + "\n" + ex.StackTrace + "\n" + "______________________________________\n\n\n";
                WriteLog(strCrashLog);
            }
        }


        #endregion
    }
}
