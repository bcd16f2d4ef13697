using System.Windows;
using CheckIn.ViewModel;

namespace CheckIn
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            BreakfastManagementVM breakfastVM = new BreakfastManagementVM();
            Breakfast.DataContext = breakfastVM;
            breakfastVM.Refresh();
        }
    }
}
