/*
 * Backs a dialog that opens or copies an activation web address built from a token, then checks a
 * typed serial key against an MD5 hash of stored machine, user and product details. The public
 * fields are read only when a button is clicked, so they must be filled in before then. The
 * Activation form given to the constructor supplies the hash function.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Kernel_Document_Converter;
namespace JalnoRa
{
    /// <summary>
    /// Interaction logic for ActivationSF.xaml
    /// </summary>
    public partial class ActivationSF : Window
    {
        public string m_strFinal, m_strComputerName, m_strUsername, m_strproductCode, m_strPassword, m_strUid, m_strNewActivationDetail, m_strReturnValue, m_strUrl;
        private Activation m_objLicenseForm;
        public ActivationSF(Activation cLicenseForm)
        {
            InitializeComponent();
            this.m_objLicenseForm = cLicenseForm;
        }

        private void b_GetActivationCode_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// UseShellExecute lets the operating system open the address in the default
				// browser instead of starting it as a program.
				Process.Start(new ProcessStartInfo("https://activation.example/activation/token/" + this.m_strFinal)
				{
					UseShellExecute = true
				});
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, this.m_objLicenseForm.Content.ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		private void b_CopyURL_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				Clipboard.SetText("https://activation.example/activation/token/" + this.m_strFinal);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, this.m_objLicenseForm.Content.ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

        private void b_ActivateNow_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog closes only after a matching key; on a mismatch IsLicenseActivated
                // has already shown its own message, so the window stays open for another try.
                if (IsLicenseActivated())
				{
					Close();
				}
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

		private bool IsLicenseActivated()
		{
			try
			{
				// Cleared first so a failed attempt leaves no earlier accepted hash behind.
				this.m_strNewActivationDetail = "";
				string text = this.te_SerialKey.Text;
				bool result;
				if (!string.IsNullOrEmpty(text))
				{
					// Field order matters: the same values joined in another order give a
					// different hash, and the key would not match.
					string mD5Hash = this.m_objLicenseForm.GetMD5Hash(this.m_strComputerName + this.m_strUsername + this.m_strproductCode + this.m_strPassword + "SALT_PLACEHOLDER" + this.m_strUid);
					// Upper-casing lets a key typed in lower case match, provided the computed
					// hash string is upper case.
					text = text.ToUpper();
					bool flag = mD5Hash == text;
					if (flag)
					{
						this.m_strNewActivationDetail = mD5Hash;
						result = true;
					}
					else
					{
						MessageBox.Show("Invalid activation details.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
						result = false;
					}
				}
				else
				{
					MessageBox.Show("Please provide activation details.", CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
					result = false;
				}
				return result;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, CForLaunchUp.m_AppNameView, MessageBoxButton.OK, MessageBoxImage.Information);
			}
			// Reached only after an exception, which is reported and treated as not activated.
			return false;
		}

	}
}
