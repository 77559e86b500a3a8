/*
 * Checks that a licence key and password were entered, makes sure a machine Uid exists in the
 * registry, and passes the details to a modal ActivationSF dialog. If ActivationSF leaves a
 * non-empty m_strNewActivationDetail, the detail, key, password and Uid are written to the
 * program's registry key and CForLaunchUp is switched to activated for this session. At the next
 * start, funToLoadSettings checks that stored detail against an MD5 of the machine name, user
 * name, key, password, a constant and the Uid.
 */
using JalnoRa;
using Microsoft.Win32;
using System;
using System.Text;
using System.Windows;

namespace Kernel_Document_Converter
{
    /// <summary>
    /// Asks for the licence key and its password, then lets ActivationSF check the vendor's activation code.
    /// </summary>
    public partial class Activation : Window
    {
        public Activation()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Title = CForLaunchUp.m_AppNameView;
        }

        /// <summary>
        /// Delegates to CForLaunchUp.GetMD5Hash, so both give the same upper-case hex digest.
        /// </summary>
        public string GetMD5Hash(string strInput)
        {
            return CForLaunchUp.GetMD5Hash(strInput);
        }

        private void b_Activate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string strProductCode = tx_ProductCode.Text.Trim();
                if (strProductCode == "" || pswd_Password.Password == "")
                {
                    MessageBox.Show(this, "Please enter the licence key and its password.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // The Uid is made once and stored, so later activations and the start-up check
                // hash the same value. Format "N" gives 32 hex digits with no hyphens.
                if (CForLaunchUp.m_Uid == "")
                {
                    CForLaunchUp.m_Uid = Guid.NewGuid().ToString("N").ToUpper();
                    CForLaunchUp.funToOpenKey(true).SetValue("Uid", CForLaunchUp.m_Uid);
                }

                ActivationSF activationSF = new ActivationSF(this);
                activationSF.m_strComputerName = Environment.MachineName;
                activationSF.m_strUsername = Environment.UserName;
                activationSF.m_strproductCode = strProductCode;
                activationSF.m_strPassword = pswd_Password.Password;
                activationSF.m_strUid = CForLaunchUp.m_Uid;
                // Joins machine name, user name, key and Uid with '|', then encodes UTF-8 and then
                // Base64. Base64 can contain '+', '/' and '=', so the result is percent-escaped
                // for use in a URI. The password is not part of this string.
                activationSF.m_strFinal = Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(activationSF.m_strComputerName + "|" + activationSF.m_strUsername + "|" + strProductCode + "|" + CForLaunchUp.m_Uid)));
                activationSF.Owner = this;
                activationSF.ShowDialog();

                // A null or empty detail leaves the registry, the licence state and this window as
                // they were.
                if (!string.IsNullOrEmpty(activationSF.m_strNewActivationDetail))
                {
                    RegistryKey key = CForLaunchUp.funToOpenKey(true);
                    key.SetValue("ActivationDetail", activationSF.m_strNewActivationDetail);
                    key.SetValue("ProductCode", strProductCode);
                    key.SetValue("Password", activationSF.m_strPassword);
                    key.SetValue("Uid", CForLaunchUp.m_Uid);

                    CForLaunchUp.m_ProductCode = strProductCode;
                    CForLaunchUp.m_Password = activationSF.m_strPassword;
                    CForLaunchUp.m_bFreeVersion = false;
                    CForLaunchUp.m_bExpiredVersion = false;
                    // Drops the "(Free)" suffix that funToLoadSettings adds for a free or expired
                    // licence.
                    CForLaunchUp.m_AppNameView = "Obveza Document Converter";

                    MessageBox.Show(this, "The product is activated.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Registry failures also land here, such as having no write access under
                // HKEY_LOCAL_MACHINE. They are shown as a message and the window stays open.
                MessageBox.Show(this, ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
