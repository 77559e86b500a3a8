/*
 * Warns that the selection needs more sources than remain. The caller fills the four str_ fields
 * before showing the window and reads the static m_IntStatus after it closes. Continue also sets
 * the static m_SkipAdditional flags of Convert_Process and Extract_Process.
 */
using Kernel_Document_Converter;
using System.Windows;

namespace JalnoRa
{
    /// <summary>
    /// The selection is larger than the credit left; m_IntStatus: 1 Continue, 2 Buy Now, 0 Cancel.
    /// </summary>
    public partial class LicenseConsumedWarning : Window
    {
        /// <summary>
        /// Static, so it keeps the last choice across dialogs. Closing the window without a button
        /// leaves its previous value, unless the caller resets it to 0 first.
        /// </summary>
        public static int m_IntStatus = 0;
        public string str_Alloted = "";
        public string str_Consumed = "";
        public string str_Remaining = "";
        public string str_Requested = "";

        public LicenseConsumedWarning()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Title = CForLaunchUp.m_AppNameView;
            tb_Alloted.Text = "Allotted: " + str_Alloted;
            tb_Consumed.Text = "Consumed: " + str_Consumed;
            tb_Remaining.Text = "Remaining: " + str_Remaining;
            tb_Requested.Text = "Requested: " + str_Requested;
        }

        private void b_Continue_Click(object sender, RoutedEventArgs e)
        {
            m_IntStatus = 1;
            Convert_Process.m_SkipAdditional = true;
            Extract_Process.m_SkipAdditional = true;
            this.Close();
        }

        private void b_BuyNow_Click(object sender, RoutedEventArgs e)
        {
            m_IntStatus = 2;
            this.Close();
        }
    }
}
