/*
 * Tells a free user how many files remain and records the pressed button in the static m_IntStatus
 * for the caller to read after the window closes.
 */
using Kernel_Document_Converter;
using System.Windows;

namespace JalnoRa
{
    /// <summary>
    /// What the free version allows; m_IntStatus: 1 Continue, 2 Buy Now, 3 Activate, 0 closed.
    /// </summary>
    public partial class PremiumInfoDialog : Window
    {
        /// <summary>
        /// Static, so closing the window without a button keeps whatever value an earlier dialog
        /// left.
        /// </summary>
        public static int m_IntStatus = 0;

        public PremiumInfoDialog()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Title = CForLaunchUp.m_AppNameView;
            // The free limit of 50 is fixed here. With 12 names in m_UsedFilesFree it shows 38,
            // and below zero if more than 50 are recorded.
            tb_Remaining.Text = "Files left: " + (50 - CForLaunchUp.m_UsedFilesFree.Count).ToString();
        }

        private void b_Continue_Click(object sender, RoutedEventArgs e)
        {
            m_IntStatus = 1;
            this.Close();
        }

        private void b_BuyNow_Click(object sender, RoutedEventArgs e)
        {
            m_IntStatus = 2;
            this.Close();
        }

        private void b_Activate_Click(object sender, RoutedEventArgs e)
        {
            m_IntStatus = 3;
            this.Close();
        }
    }
}
