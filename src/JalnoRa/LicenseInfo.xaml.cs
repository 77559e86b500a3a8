/*
 * Shows the licence state, product key and source counts from CForLaunchUp's static fields as they
 * stand when the window loads.
 */
using Kernel_Document_Converter;
using System.Windows;

namespace JalnoRa
{
    /// <summary>
    /// The licence state, the product key and the sources allotted, used and remaining.
    /// </summary>
    public partial class LicenseInfo : Window
    {
        public LicenseInfo()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Title = CForLaunchUp.m_AppNameView;
            // Expired is tested first. A stored activation detail that fails to match sets
            // m_bExpiredVersion but leaves m_bFreeVersion true, so testing free first would show
            // that case as free.
            if (CForLaunchUp.m_bExpiredVersion)
            {
                tb_State.Text = "Licence: Expired";
            }
            else if (CForLaunchUp.m_bFreeVersion)
            {
                tb_State.Text = "Licence: Free version";
            }
            else
            {
                tb_State.Text = "Licence: Activated";
            }
            tb_ProductKey.Text = "Product key: " + CForLaunchUp.m_ProductCode;
            tb_Alloted.Text = "Sources allotted: " + CForLaunchUp.m_nTotalSource.ToString();
            tb_Used.Text = "Sources used: " + CForLaunchUp.m_UsedFiles.Count.ToString();
            // Allotted minus the number of recorded used files: 100 allotted and 30 used shows 70.
            // It goes negative if more are recorded than allotted.
            tb_Remaining.Text = "Sources remaining: " + (CForLaunchUp.m_nTotalSource - CForLaunchUp.m_UsedFiles.Count).ToString();
        }
    }
}
