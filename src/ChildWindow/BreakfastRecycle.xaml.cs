/*
 * A Telerik dialog owned by the application's main window, bound to a new BreakfastRecycleVM
 * created in its constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using CheckIn.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;

namespace CheckIn.ChildWindow
{
    public partial class BreakfastRecycle : RadWindow
    {
        BreakfastRecycleVM _recycleVM;
        public BreakfastRecycle()
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
            _recycleVM = new BreakfastRecycleVM();
            this.DataContext = _recycleVM;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            // Sent after Close, so listeners on the default messenger are told once the dialog has
            // already gone.
            Messenger.Default.Send<NotificationMessage>(new NotificationMessage("刷新"));
        }
    }
}
