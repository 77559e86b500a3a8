using System.Windows;

namespace JalnoRa
{
    public partial class PremiumInfoDialog_Extract : Window
    {
        public static int m_IntStatus = 0;
    }
}
