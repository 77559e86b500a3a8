using System.Windows;

namespace JalnoRa
{
    public partial class LicenseInfo : Window
    {
    }
}
