/*
 * Code-behind that passes pager, button and combo-box events to a BreakfastManagementVM taken from
 * the DataContext. Paging re-runs the search for the new page, the query button toggles
 * IsBreakfast and clears filters when it turns off, and the combo boxes run view-model commands
 * only after loading.
 */
using System.Security.Permissions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using CheckIn.ViewModel;
using Common;
using Common.Control;
using Model;

namespace CheckIn.View
{
    public partial class BreakfastManagement : UserControl
    {
        /// <summary>
        /// Cached on first use by the pager or button handler; while the DataContext is not a
        /// BreakfastManagementVM it stays null and each of those handlers retries the cast.
        /// </summary>
        private BreakfastManagementVM _breakVM;
        public BreakfastManagement()
        {
            InitializeComponent();
        }

        private void dataPager1_PageChanged(object sender, PageChangedEventArgs e)
        {
            if (_breakVM == null)
            {
                _breakVM = this.DataContext as BreakfastManagementVM;
            }
            if (_breakVM != null)
            {
                // Only the page index changes; page size is the shared constant and the current
                // search type is reused.
                _breakVM.BreakfastSearch(e.CurrentPageIndex, Constants.Pagesize, _breakVM._SearchType);
            }
        }

        private void BtnHQuery_Click(object sender, RoutedEventArgs e)
        {
            if (_breakVM == null)
            {
                _breakVM = this.DataContext as BreakfastManagementVM;
            }
            if (_breakVM != null)
            {
                _breakVM.IsBreakfast = !_breakVM.IsBreakfast;
            }
            if (_breakVM != null)
            {
                _breakVM.IsRemark = _breakVM.IsBreakfast ? "更多<<" : "更多>>";
            }
            // Turning IsBreakfast off clears the time range and room number.
            if (_breakVM != null && _breakVM.IsBreakfast == false)
            {
                _breakVM.BeginTime = null;
                _breakVM.EndTime = null;
                _breakVM.Roomno = null;
            }
        }

        private void CbBreakfastType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BreakfastManagementVM vm = this.DataContext as BreakfastManagementVM;
            // Refresh() selects the defaults before the view is loaded and searches by itself.
            if (IsLoaded && vm != null)
            {
                vm.BreakfastTypeCommand.Execute(null);
            }
        }

        private void CbTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BreakfastManagementVM vm = this.DataContext as BreakfastManagementVM;
            // Same load guard as the breakfast-type box.
            if (IsLoaded && vm != null)
            {
                vm.SelectedTimeCommand.Execute(null);
            }
        }
    }
}
