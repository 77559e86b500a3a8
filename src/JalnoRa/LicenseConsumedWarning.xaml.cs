using System.Windows;

namespace JalnoRa
{
    public partial class LicenseConsumedWarning : Window
    {
        public static int m_IntStatus = 0;
        public string str_Alloted = "";
        public string str_Consumed = "";
        public string str_Remaining = "";
        public string str_Requested = "";
    }
}
