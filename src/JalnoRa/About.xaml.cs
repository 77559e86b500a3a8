using System.Windows;

namespace JalnoRa
{
    public partial class About : Window
    {
    }
}
