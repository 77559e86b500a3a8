using System.Windows;

namespace JalnoRa
{
    public partial class Extract_Process : Window
    {
        public static bool m_SkipAdditional = false;
        public string m_DestinationType = "";
        public string m_DestinationTypeUni = "UN";
        public string m_DestinationPath = "";
        public string m_PageFilterType = "All";
        public string m_PageFilter = "";
        public bool m_FollowHierarchy = false;
        public bool m_HtmlToPdf2nd = false;
    }
}
