using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Common;
using Common.Command;
using Common.ViewModelBase;
using Model.HotelService;
using Model.RoomService;
using Model.ServiceConnect;
using Model.UserModels;
using Model.UserService;

namespace CheckIn.ViewModel
{
    /// <summary>
    /// 入住登记ViewModel: customer standards, guest search and the check-in command.
    /// </summary>
    public partial class CheckInViewModel : BaseViewModel
    {
        #region 入住命令

        /// <summary>
        /// 入住: runs Save() (checks, UserConnect.CheckIn, slip, deposit, key cards).
        /// </summary>
        public ICommand CheckInCommand
        {
            get
            {
                if (_checkInCommand == null)
                {
                    _checkInCommand = new RelayCommand(delegate(object parameter) { Save(); });
                }
                return _checkInCommand;
            }
        }

        #endregion

        #region 客源标准

        /// <summary>
        /// 会员的价格和入住标准信息: the member type's check-in standard, member prices.
        /// </summary>
        private void GetMemberStandard()
        {
            string standardCode = null;
            if (!string.IsNullOrEmpty(SelectCustomer.MemberType))
            {
                var memberTypes = UserConnect.SearchUMemberType(new TUMemberType { _type_code = SelectCustomer.MemberType });
                if (memberTypes.Count > 0)
                {
                    standardCode = memberTypes[0]._checkin_standard;
                }
            }
            SetCustomerStandard(standardCode);
        }

        /// <summary>
        /// 协议单位的价格和入住标准信息: the unit's standard, agreement prices.
        /// </summary>
        private void GetUnitStandard()
        {
            SetCustomerStandard(SelectCustomer.StandardCode);
        }

        /// <summary>
        /// 中介的价格和入住标准信息: the agent's standard, agent prices.
        /// </summary>
        private void GetMediStandard()
        {
            SetCustomerStandard(SelectCustomer.StandardCode);
        }

        /// <summary>
        /// Unless the promotional or hourly mode is on, loads the given standard (the default
        /// member type's when the customer has none),
        /// selects it for the order and row 0, sets the departure to the hotel's date plus
        /// _days at the standard's out time (12:00 without one), prices the order by the
        /// customer's rates (GetNormalPrice) and writes departure and the hand-price flag over
        /// every room, as GetSkStandard does for walk-ins; each room is priced by its own room
        /// type.
        /// </summary>
        private void SetCustomerStandard(string standardCode)
        {
            // The promotional and hourly modes take over, as in GetSkStandard.
            if (PreferentialStandard)
            {
                GetPreferentialMode();
                return;
            }
            if (HourStandard)
            {
                GetHourMode();
                return;
            }
            if (string.IsNullOrEmpty(standardCode))
            {
                var defaultTypes = UserConnect.SearchUMemberType(new TUMemberType { _system_default = "0", _hotel_code = User.GetHotel()._hotel_code });
                if (defaultTypes.Count > 0)
                {
                    standardCode = defaultTypes[0]._checkin_standard;
                }
            }
            string endday = HotelConnect.GetDateTime().AddDays(TuOrder._days.GetValueOrDefault(1)).ToShortDateString();
            CheckInStandardObc.Clear();
            ObservableCollection<THStandard> standards = new ObservableCollection<THStandard>();
            if (!string.IsNullOrEmpty(standardCode))
            {
                standards = HotelConnect.SearchHStandard(new THStandard { _standard_code = standardCode });
            }
            foreach (var s in standards)
            {
                CheckInStandardObc.Add(new CheckInStandard { StandardCode = s._standard_code, StandardName = s._standard_name, OutTime = s._out_time });
            }
            if (CheckInStandardObc.Count > 0)
            {
                SelectCheckInStandard = CheckInStandardObc[0];
                if (CheckInRoomModelObc.Any())
                {
                    CheckInRoomModelObc[0].BottomSelectCheckInStandard = SelectCheckInStandard;
                }
            }
            if (CheckInStandardObc.Count > 0 && CheckInStandardObc[0].OutTime != null)
            {
                TuOrder._due_check_out_time = DateTime.Parse(endday + " " + CheckInStandardObc[0].OutTime.Value.ToString("HH:mm"));
            }
            else
            {
                TuOrder._due_check_out_time = DateTime.Parse(endday + " 12:00");
            }
            GetNormalPrice();
            foreach (var c in CheckInRoomModelObc)
            {
                c.BottomTuOrder._price = CustomerRoomPrice(c.RoomTypeCode);
                c.BottomTuOrder._due_check_out_time = TuOrder._due_check_out_time;
                c.BottomTuOrder._is_handprice = TuOrder._is_handprice;
            }
        }

        /// <summary>
        /// The selected customer's price for a room type: the member type's room price, the
        /// unit's agreement price or the agent's price, else the room type's member, agreement
        /// or agent list price; the order's price when neither is found.
        /// </summary>
        private float? CustomerRoomPrice(string roomTypeCode)
        {
            if (string.IsNullOrEmpty(roomTypeCode))
            {
                return TuOrder._price;
            }
            TRRoomType roomType = RoomConnect.SearchRRoomType(new TRRoomType { _room_type_code = roomTypeCode }).FirstOrDefault();
            switch (SelectCustomer.CustomerType)
            {
                case "1":
                    var memberPrices = UserConnect.QueryURoomPrice(new TURoomPrice { _type_code = SelectCustomer.MemberType, _roomtype_code = roomTypeCode });
                    if (memberPrices.Any())
                    {
                        return memberPrices[0]._discount_price;
                    }
                    return roomType == null ? TuOrder._price : roomType._members_price;
                case "2":
                    var unitPrices = UserConnect.SearchUProtocolPrice(new TUProtocolPrice { _archives_no = SelectCustomer.CustomerCode, _room_type_code = roomTypeCode });
                    if (unitPrices.Any())
                    {
                        return unitPrices[0]._price;
                    }
                    return roomType == null ? TuOrder._price : roomType._agreement_price;
                case "3":
                    var mediPrices = UserConnect.SearchUMedRakeBack(new TUMedRakeBack { _medi_code = SelectCustomer.CustomerCode, _room_type_code = roomTypeCode });
                    if (mediPrices.Any())
                    {
                        return mediPrices[0]._room_price;
                    }
                    return roomType == null ? TuOrder._price : roomType._mediation_price;
                default:
                    return TuOrder._price;
            }
        }

        #endregion

        #region 客人检索

        /// <summary>
        /// Searches the stored guests as the main guest's name is typed: letters are matched
        /// as the start of the spelling (_spell), other text by the spelling of what was typed
        /// and then by the start of the name. Fills TuGuestCollection and opens the list when
        /// something is found. Runs on the UI thread (the key-press timer calls it from a pool
        /// thread).
        /// </summary>
        public void TextChanged()
        {
            if (Application.Current != null && !Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.Invoke(new Action(TextChanged));
                return;
            }
            string text = MainGuest._name == null ? "" : MainGuest._name.Trim();
            if (text.Length == 0)
            {
                TuGuestCollection.Clear();
                IsOpenVm = false;
                return;
            }
            bool letters = text.All(ch => ch < 128 && char.IsLetter(ch));
            string spell = new Common.Utils.GetPingyin().Convert(text, false);
            var found = string.IsNullOrEmpty(spell)
                ? UserConnect.SearchUGuest(new TUGuest { _name = text })
                : UserConnect.SearchUGuest(new TUGuest { _spell = spell });
            TuGuestCollection.Clear();
            foreach (TUGuest guest in found)
            {
                if (letters || (guest._name != null && guest._name.StartsWith(text)))
                {
                    TuGuestCollection.Add(guest);
                }
            }
            IsOpenVm = TuGuestCollection.Count > 0;
        }

        /// <summary>
        /// Takes the guest picked in the suggestion list into MainGuest (the same instance, so
        /// its handlers and bindings stay), without starting a new search; also sex,
        /// certificate type, photo, and the guest's member account when it is usable.
        /// </summary>
        public void SelectGuest(TUGuest guest)
        {
            IsOpenVm = false;
            if (guest == null)
            {
                return;
            }
            InsertText = true;
            MainGuest._name = guest._name;
            InsertText = false;
            MainGuest._spell = guest._spell;
            MainGuest._cert_no = guest._cert_no;
            MainGuest._cert_type = guest._cert_type;
            MainGuest._sex = guest._sex;
            MainGuest._mobile = guest._mobile;
            MainGuest._birthday = guest._birthday;
            MainGuest._address = guest._address;
            MainGuest._regions = guest._regions;
            MainGuest._nationality = guest._nationality;
            MainGuest._weixin = guest._weixin;
            MainGuest._archives_no = guest._archives_no;
            MainGuest._photo = guest._photo;

            SexModel = guest._sex == 2 ? SexList[1] : SexList[0];
            CertModel match = CertModelList.FirstOrDefault(c => c.CertType == guest._cert_type);
            if (match != null)
            {
                CertModel = match;
            }
            IdImage = null;
            if (guest._photo != null && guest._photo.Length > 0)
            {
                try
                {
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = new MemoryStream(guest._photo);
                    image.EndInit();
                    IdImage = image;
                }
                catch (Exception)
                {
                    IdImage = null;
                }
            }

            if (!string.IsNullOrEmpty(guest._archives_no))
            {
                ObservableCollection<MemberClient> members = UserConnect.QueryUMember(new TUMember { _archives_no = guest._archives_no });
                MemberClient member = members.FirstOrDefault(m => m._member_state == 2 || m._member_state == 3);
                if (member != null)
                {
                    SelectCustomer = new CheckInCustomer
                    {
                        CustormerName = member._name,
                        CustomerType = "1",
                        MemberType = member._member_type,
                        CustomerCode = member._acc_no,
                        CustormerOther = member._card_no
                    };
                    ChangedCust();
                }
            }
        }

        #endregion
    }
}
