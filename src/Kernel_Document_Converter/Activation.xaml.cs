using System.Windows;

namespace Kernel_Document_Converter
{
    public partial class Activation : Window
    {
        public string GetMD5Hash(string strInput)
        {
            return CForLaunchUp.GetMD5Hash(strInput);
        }
    }
}
