using System.Windows;
using CheckIn.ViewModel;
using Telerik.Windows.Controls;

namespace CheckIn.ChildWindow
{
    /// <summary>
    /// 备注: edits one room row's remark. The caller reads the RemarkMV in DataContext after
    /// ShowDialog and takes Txtremark over unless Cancel is true.
    /// </summary>
    public partial class Remark : RadWindow
    {
        public Remark(string remark)
        {
            InitializeComponent();
            this.DataContext = new RemarkMV(remark);
            this.Loaded += (sender, e) => RemarkBox.Focus();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            ((RemarkMV)this.DataContext).Cancel = false;
            this.Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
