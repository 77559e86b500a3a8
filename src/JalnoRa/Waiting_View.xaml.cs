/*
 * Creates a window whose code-behind only loads its XAML. Its window-load, canvas-load,
 * button-click and checkbox-checked handlers are all empty, so those events run no code here.
 */
using System.Windows;



namespace JalnoRa
{
    /// <summary>
    /// Interaction logic for Waiting_View.xaml
    /// </summary>
    public partial class Waiting_View : Window
    {
        public Waiting_View()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
          
        }

        private void Canvas_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
          
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
         
        }
    }
}
