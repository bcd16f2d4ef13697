using System.Windows;
using CheckIn.ViewModel;
using Telerik.Windows.Controls;

namespace CheckIn.ChildWindow
{
    /// <summary>
    /// 改房价: asks for a hand price (or the standard price back) for the selected room rows.
    /// The caller reads the PriceVM in DataContext after ShowDialog.
    /// </summary>
    public partial class ChangeRoomPrice : RadWindow
    {
        private readonly PriceVM _priceVM;

        /// <summary>
        /// Opens with the given price; 0 opens the price box empty.
        /// </summary>
        public ChangeRoomPrice(int price)
        {
            InitializeComponent();
            _priceVM = new PriceVM(price);
            this.DataContext = _priceVM;
            this.Loaded += (sender, e) => PriceBox.Focus();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // A binding error (text that is no number) leaves the old price in the view model, so
            // the box is checked before saving.
            if (System.Windows.Controls.Validation.GetHasError(PriceBox))
            {
                _priceVM.Message = "房价格式不正确";
                return;
            }
            if (_priceVM.Save())
            {
                this.Close();
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
