using System.Windows;

namespace Kernel_Document_Converter
{
    public partial class Preview_Password : Window
    {
        public static bool m_verified = false;
        public static bool m_Remember = true;
        public static string m_verifiedPassword = "";
        public string m_strFile = "";
    }
}
