using System.Windows;

namespace JalnoRa
{
    public partial class PremiumInfoDialog : Window
    {
        public static int m_IntStatus = 0;
    }
}
