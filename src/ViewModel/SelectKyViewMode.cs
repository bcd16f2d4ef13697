/*
 * Looks up customers of one kind (members, protocol units or agents) from the server and filters
 * them locally by a keyword. The three bool properties act as radio buttons over one shared kind
 * code: setting one to true switches the kind, raises all three and reloads the list. Search
 * fetches the whole list of the current kind with an empty filter object, keeps the matching rows
 * and preselects the first. Members are further limited by state and get their standard code from
 * their member type. Confirm hands the selected row over as SelectCustomer.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Common.Command;
using Common.ViewModelBase;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// 选择客源: lists the hotel's members (usable ones, state 2 or 3), protocol units or agents,
    /// filtered by a keyword on name, code or card number. SelectCustomer is never null; it
    /// stays an empty customer (CustormerName null) until Confirm takes the picked row.
    /// </summary>
    public class SelectKyViewMode : BaseViewModel
    {
        /// <summary>
        /// "1" = member, "2" = protocol unit, "3" = agent; starting at "1" makes the constructor's
        /// Search list members.
        /// </summary>
        private string _customerType = "1";
        private string _keyword;
        private ObservableCollection<CheckInCustomer> _customerList = new ObservableCollection<CheckInCustomer>();
        private CheckInCustomer _selectedItem;
        /// <summary>
        /// Starts as an empty object; the setter also turns null into a fresh empty one, so readers
        /// never see null.
        /// </summary>
        private CheckInCustomer _selectCustomer = new CheckInCustomer();
        private RelayCommand _searchCommand;

        public SelectKyViewMode(GuestState guestState)
        {
            // Loading here means the dialog opens with the member list already filled and its
            // first row selected.
            Search();
        }

        /// <summary>
        /// 会员
        /// </summary>
        public bool IsMember
        {
            get { return _customerType == "1"; }
            // Setting false is ignored, so a radio button being unchecked does not change the
            // kind; only the newly checked one sets it.
            set { if (value) SetCustomerType("1"); }
        }

        /// <summary>
        /// 协议单位
        /// </summary>
        public bool IsUnit
        {
            get { return _customerType == "2"; }
            set { if (value) SetCustomerType("2"); }
        }

        /// <summary>
        /// 中介
        /// </summary>
        public bool IsMedi
        {
            get { return _customerType == "3"; }
            set { if (value) SetCustomerType("3"); }
        }

        /// <summary>
        /// 关键字 (name, code or card number)
        /// </summary>
        public string Keyword
        {
            get { return _keyword; }
            set
            {
                _keyword = value;
                RaisePropertyChanged("Keyword");
            }
        }

        public ObservableCollection<CheckInCustomer> CustomerList
        {
            get { return _customerList; }
        }

        public CheckInCustomer SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                RaisePropertyChanged("SelectedItem");
            }
        }

        /// <summary>
        /// 选中的客源 (empty until confirmed)
        /// </summary>
        public CheckInCustomer SelectCustomer
        {
            get { return _selectCustomer; }
            set
            {
                _selectCustomer = value ?? new CheckInCustomer();
                RaisePropertyChanged("SelectCustomer");
            }
        }

        public ICommand SearchCommand
        {
            get
            {
                if (_searchCommand == null)
                {
                    // Created once and reused; the command parameter is ignored and Search reads
                    // the current Keyword.
                    _searchCommand = new RelayCommand(delegate(object parameter) { Search(); });
                }
                return _searchCommand;
            }
        }

        private void SetCustomerType(string customerType)
        {
            _customerType = customerType;
            // All three are raised so the previously checked radio button unchecks itself.
            RaisePropertyChanged("IsMember");
            RaisePropertyChanged("IsUnit");
            RaisePropertyChanged("IsMedi");
            Search();
        }

        /// <summary>
        /// Reloads the list of the chosen kind from the server.
        /// </summary>
        public void Search()
        {
            CustomerList.Clear();
            // Cleared together with the list, so the selection never points at a row that is no
            // longer listed.
            SelectedItem = null;
            // A blank or whitespace keyword becomes null and matches every row; otherwise it is
            // trimmed, so "  A01 " searches for "A01".
            string key = string.IsNullOrWhiteSpace(Keyword) ? null : Keyword.Trim();
            switch (_customerType)
            {
                case "1":
                    // Member types are fetched once per search, not once per member.
                    var types = UserConnect.SearchUMemberType(new TUMemberType());
                    foreach (TUMember m in UserConnect.SearchUMember(new TUMember()))
                    {
                        // Only states 2 and 3 pass, and that check comes before the keyword match.
                        if ((m._member_state == 2 || m._member_state == 3) && Matches(key, m._name, m._acc_no, m._card_no))
                        {
                            // A member whose type code is not found gets a null StandardCode.
                            var type = types.FirstOrDefault(t => t._type_code == m._member_type);
                            CustomerList.Add(new CheckInCustomer
                            {
                                CustomerType = "1",
                                CustomerCode = m._acc_no,
                                CustormerName = m._name,
                                CustormerOther = m._card_no,
                                MemberType = m._member_type,
                                ArchivesNo = m._archives_no,
                                StandardCode = type == null ? null : type._checkin_standard
                            });
                        }
                    }
                    break;
                case "2":
                    foreach (TUProtocolUnit u in UserConnect.SearchUProtocolUnit(new TUProtocolUnit()))
                    {
                        // Protocol units have no card number; their archive number serves as the
                        // code to match and to return.
                        if (Matches(key, u._name, u._archives_no, null))
                        {
                            CustomerList.Add(new CheckInCustomer
                            {
                                CustomerType = "2",
                                CustomerCode = u._archives_no,
                                CustormerName = u._name,
                                StandardCode = u._standard
                            });
                        }
                    }
                    break;
                case "3":
                    foreach (TUMedi m in UserConnect.SearchUMedi(new TUMedi()))
                    {
                        if (Matches(key, m._medi_name, m._medi_code, null))
                        {
                            CustomerList.Add(new CheckInCustomer
                            {
                                CustomerType = "3",
                                CustomerCode = m._medi_code,
                                CustormerName = m._medi_name,
                                StandardCode = m._standard
                            });
                        }
                    }
                    break;
            }
            // Preselecting the first row lets Confirm succeed without a click; an empty result
            // leaves SelectedItem null, so Confirm then returns false.
            if (CustomerList.Count > 0)
            {
                SelectedItem = CustomerList[0];
            }
        }

        private static bool Matches(string key, string name, string code, string card)
        {
            if (key == null)
            {
                return true;
            }
            // A case-sensitive substring test on each field, so key "01" matches code "A01"; a
            // null field never matches.
            return (name != null && name.Contains(key)) || (code != null && code.Contains(key)) || (card != null && card.Contains(key));
        }

        /// <summary>
        /// Takes the picked row as SelectCustomer; false when nothing is picked.
        /// </summary>
        public bool Confirm()
        {
            if (SelectedItem == null)
            {
                return false;
            }
            // The row object itself is handed over, so it stays in SelectCustomer even after a
            // later Search clears the list.
            SelectCustomer = SelectedItem;
            return true;
        }
    }
}
