/*
 * Holds the check-in screen's shared logic: reservation cancelling, log-type codes, guest
 * handling, room-price lookups and the bindable properties behind the form. Choosing a house plan
 * or a check-in standard in the bound setters starts the pricing path. GetHourPrice,
 * GetSpecialPrice or GetNormalPrice looks up the current room's type through GetCurRoom and writes
 * the result into TuOrder._price, the price the room rows copy or are handed. Most collections and
 * entities are created lazily on first read, so a getter never returns null unless a setter has
 * stored null. Setters raise RaisePropertyChanged with the property name so the bound controls
 * refresh.
 */
using Common;
using Model;
using Model.HotelService;
using Model.UserService;
using Model.UserModels;
using Model.RoomService;
using Model.ServiceConnect;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Model.Common;
using System.Collections.ObjectModel;
using System.Windows;
namespace CheckIn.ViewModel
{
    public partial class CheckInViewModel
    {

        #region 预订退订

        /// <summary>
        /// 取消预订
        /// </summary>
        /// <param name="destine"></param>
        public void CanCelDestine(Model.UserModels.DestineManagementBusModel destine ,string RZZT)
        {
            // The reservation header gets the new state first; the room rows are only touched if
            // saving that header returns Constants.SUCCESS, so a failed header update leaves every
            // room unchanged.
            destine._Reserve._state = RZZT;
            if(Model.ServiceConnect.UserConnect.UpdateUReserve(destine._Reserve).Equals(Common.Constants.SUCCESS))
            {
                // Each reserved room is given the same state and saved one by one; the return
                // value of each room update is not checked, so one failed room does not stop the
                // rest.
                foreach(ResserveRoomModel Reserve in destine._ReserveRoomList)
                {
                    Reserve._ReserveRoom._state =RZZT;
                    Model.ServiceConnect.UserConnect.UpdateUReserveRoom(Reserve._ReserveRoom); 
                }
            }
        }
        /// <summary>
        /// The departure for a standard with no out time: 12:00 on the hotel's date, or the next
        /// day's 12:00 when the hotel's time is already past it.
        /// </summary>
        private static DateTime NoonDeparture(DateTime hotelTime)
        {
            // Example: a hotel time of 13:30 is past 12:00 the same day, so the result is 12:00
            // the next day; at exactly 12:00 the comparison is not greater, so the same day's noon
            // is kept.
            DateTime noon = hotelTime.Date.AddHours(12);
            return hotelTime > noon ? noon.AddDays(1) : noon;
        }

        /// <summary>
        /// 获取入住日志类型
        /// </summary>
        /// <returns></returns>
        private string GetCheckIn(string businestype)
        {
            // Only "3"/"4" (team) and "2" (reservation) are special. Any other value, including
            // null or empty, is logged as a direct check-in.
            string RZLog = string.Empty;
            switch(businestype)
            {
                case "3":
                case "4":
                RZLog= Constants.Rzddlog.团体入住.ToString();
                break;
                case "2":
                RZLog= Constants.Rzddlog.预订入住.ToString();
                break;
                default:
                RZLog= Constants.Rzddlog.直接入住.ToString();
                break;

            }

            // The chosen sub-type is turned into a code by GetBusinesstype under the check-in log
            // category, so "2" gives the code GetBusinesstype builds for that category and 预订入住.
            return this.GetBusinesstype(Constants.Businesstype.入住日志.ToString(),RZLog);            
        }

        /// <summary>
        /// 获取操作日志类型
        /// </summary>   
       
        public string GetBusinesstype(string Businestype,string smallbusinestype)
        {
            // "0" is the result for any category the outer switch does not list, including null.
            string Logtype = "0";          
            // Every code is built the same way: the string of Constants.LogType.预订日志, then a
            // category digit, then "-" and a sub-type digit. For example ("退房日志", "走结") gives that
            // string followed by "5-1". An unlisted sub-type in a known category keeps only the
            // category digit.
            switch (Businestype)
            {
                case ("预订日志"):
                    // Cases compare the whole string exactly, including any spaces inside the
                    // literals, so a sub-type must match a literal character for character or it
                    // falls to default.
                    switch (smallbusinestype)
                    {
                        case ("取消预订  ")://取消预订
                            Logtype = Constants.LogType.预订日志.ToString() + 1 + "-" + 1;
                            break;
                        case ("修改预订 ")://修改预订
                            Logtype = Constants.LogType.预订日志.ToString() + 1 + "-" + 2;
                            break;
                        case ("预订排房")://预订排房
                            Logtype = Constants.LogType.预订日志.ToString() + 1 + "-" + 3;
                            break;
                        case ("预订账务 ")://预订账务
                            Logtype = Constants.LogType.预订日志.ToString() + 1 + "-" + 4;
                            break;
                        case ("预订"):
                            Logtype = Constants.LogType.预订日志.ToString() + 1 + "-" + 0;
                            break;
                        default:
                            //降级
                            Logtype = Constants.LogType.预订日志.ToString() + 1;
                            break;
                    }
                break;
                case ("入住日志")://入住日志
                           // 预订入住 and 直接入住 both give category 2 with sub-digit 0. Only 团体入住 gets
                           // sub-digit 1.
                           switch (smallbusinestype)
                    {
                        case ("团体入住"):
                            Logtype = Constants.LogType.预订日志.ToString() + 2 + "-" + 1;
                            break;
                        case ("预订入住"):
                           Logtype = Constants.LogType.预订日志.ToString() + 2 + "-" + 0;
                            break;
                        case ("直接入住"):
                            Logtype = Constants.LogType.预订日志.ToString() + 2 + "-" + 0;
                            break;
                        default:
                            Logtype = Constants.LogType.预订日志.ToString() + 2;
                            break;
                    }
                break;
                case ("退房日志")://退房日志
                          switch (smallbusinestype)
                    {
                        case ("走结")://走结
                            Logtype = Constants.LogType.预订日志.ToString() + 5 + "-" + 1;
                            break;
                        case ("结账退房")://结账退房
                            Logtype = Constants.LogType.预订日志.ToString() + 5 + "-" + 0;
                            break;                     
                        default:
                            //降级
                            Logtype = Constants.LogType.预订日志.ToString() + 5;
                            break;
                    }
                break;
                case ("账务日志")://账务日志
                         switch (smallbusinestype)
                    {
                        case ("押金")://押金收取
                            Logtype = Constants.LogType.预订日志.ToString() + 4 + "-" + 0;
                            break;
                        case ("收款结算"):
                            Logtype = Constants.LogType.预订日志.ToString() + 4 + "-" + 1;
                            break;
                                            
                        default:
                            //降级
                            Logtype = Constants.LogType.预订日志.ToString() + 4;
                            break;
                    }
                break;
                case ("订单异动日志")://其他订单异动日志   
                // Both 取消预订 and 续住 map to 3-0 in this category. The other listed sub-types get
                // digits 1 through 7.
                switch(smallbusinestype)
                {
                    
                    case ("取消预订  ")://取消预订
                    Logtype= Constants.LogType.预订日志.ToString()+3+"-"+0;
                    break;
                    case ("修改预订 ")://修改预订
                    Logtype = Constants.LogType.预订日志.ToString() + 3 + "-" + 1;
                    break;
                    case ("更改入住标准")://变更入住标准
                   Logtype= Constants.LogType.预订日志.ToString()+3+"-"+5;
                    break;
                    case ("预订账务 ")://预订账务
                    Logtype= Constants.LogType.预订日志.ToString()+3+"-"+7;
                    break;
                    case ("更改客人信息")://更改客人信息
                    Logtype= Constants.LogType.预订日志.ToString()+3+"-"+4;
                    break;
                    case ("更改房价")://更改房价
                    Logtype= Constants.LogType.预订日志.ToString()+3+"-"+2;
                    break;
                    case ("更改订单所属")://变更订单所属人
                   Logtype= Constants.LogType.预订日志.ToString()+3+"-"+3;
                    break;
                    case ("联房")://联房
                   Logtype= Constants.LogType.预订日志.ToString()+3+"-"+6;
                    break;
                     case ("续住"):
                    Logtype= Constants.LogType.预订日志.ToString()+3+"-"+0;
                    break;
                     default:
                    //降级
                    Logtype= Constants.LogType.预订日志.ToString()+3;
                    break;
                }
                break;
                  case ("其他")://其他日志
                         // Apart from 中介 (6-3), the sub-types here use category digit 1. The
                         // default also uses category 1.
                         switch (smallbusinestype)
                    {
                        case ("中介 ")://中介
                            Logtype = Constants.LogType.预订日志.ToString() + 6 + "-" + 3;
                            break;
                        case ("会员")://会员
                            Logtype = Constants.LogType.预订日志.ToString() + 1 + "-" + 1;
                            break;
                        case ("单位"):
                            Logtype = Constants.LogType.预订日志.ToString() + 1 + "-" + 2;
                            break;
                        case ("交班"):
                            Logtype = Constants.LogType.预订日志.ToString() + 1 + "-" + 0;
                            break;
                        default:
                            //降级
                            Logtype = Constants.LogType.预订日志.ToString() + 1;
                            break;
                    }
                break;
                default:
                    Logtype = "0";
                break;
            }
       
            return Logtype; 

        }
        /// <summary>
        /// 入住标准代码(0未知
        /// 1现场协议
        /// 2钟点入住
        /// 3优惠
        /// )
        /// </summary>
        /// <returns></returns>
        public int GetStandardype()
        {
            // The hourly flag is checked before the preferential flag, so if both are set the
            // result is 2. This method only ever returns 1, 2 or 3; 1 is returned whenever neither
            // flag is set, whatever NormalStandard holds.
            if(HourStandard)
            {
                return 2;
            }
            else if(PreferentialStandard)
            {
                return 3;
            }
            else
            {
                return 1;
            }

        }
        #endregion

        #region 房间相关
        /// <summary>
        /// 删除随行客人
        /// </summary>
        /// <param name="roomModel"></param>
        public void DeleteGuest(CheckInRoomModel roomModel,int checkinType)
        {
            // When the operation is a plain check-in, the last remaining room row cannot be
            // removed, so the list never becomes empty through this method. Other check-in types
            // may remove it.
            if(CheckInRoomModelObc.Count==1&&checkinType==(int)Common.Constants.ChInType.checkIn)
            {
                return;
            }
            CheckInRoomModelObc.Remove(roomModel);

        }
        /// <summary>
        /// 添加随行客人
        /// </summary>
        /// <param name="roomModel"></param>
        public void AddTogether(CheckInRoomModel roomModel,TogetherModel togetherModel)
        {
            TUTogether together = togetherModel.Together;
            // The companion is tied to the room by the room's code before it is added, so the
            // stored record already carries its room.
            together._roomCode = roomModel.RoomCode;
            Common.Utils.GetPingyin pinyin = new Common.Utils.GetPingyin();
            // The spelling field is filled from the name through GetPingyin.Convert with false as
            // its second argument, so it is derived fresh on every add.
            together._spell =pinyin.Convert(together._name,false);
            roomModel.TuTogetherItem.Add(together);
        }
        #endregion

        #region 房价相关

        #region 响应式属性

        public static float GetAdvanceRoomFee(float  price)
        {
             // Rounds a price up to the next leading-digit step. The fraction is dropped, the
             // first digit is raised by one and the rest are zeroed. For example 358.5 becomes
             // 358, then (3+1)*10^2 = 400, and 950 becomes 1000.
             int wholePrice =(int) price;
            // A price below 1 gives "0", so the result is 1. A negative price makes the first
            // character a minus sign, which Convert.ToInt32 rejects with a FormatException.
            int leadingDigit = Convert.ToInt32(wholePrice.ToString().Substring(0, 1));

             int digitCount = wholePrice.ToString().Length;
             return (float)((leadingDigit + 1) * Math.Pow(10, (digitCount - 1)));
        }

        /// <summary>
        /// 房价是否可编辑属性
        /// </summary>
        public bool PriceIsEnable
        {
            get
            {

                // Bound to the price field's enabled state; the SelectHousePlan setter switches it
                // on only for the FJFASGFJ plan.
                return _priceIsEnable;
            }
            set
            {
                _priceIsEnable = value;
                this.RaisePropertyChanged("PriceIsEnable");
            }
        }
        /// <summary>
        /// 选中的房价方案
        /// </summary>
        public string SelectHousePlan
        {
            get
            {
                return _selectHousePlan;
            }
            set
            {
                _selectHousePlan = value;
                // Picking the FJFASGFJ plan needs the TSQX0023 authority. Without it the selection
                // falls back to the first entry of HousePlanObc, which is FJFASK while the default
                // list is in place.
                if (_selectHousePlan != null&&_selectHousePlan.Equals(Constants.FJFASGFJ))
                {
                    if(!Common.User.VerifyAuthority(Constants.TSQX0023))
                    {
                        _selectHousePlan = HousePlanObc[0];
                    }
                }

                // The change is raised before any repricing, so the bound view sees the new plan
                // before TuOrder._price changes.
                this.RaisePropertyChanged("SelectHousePlan");

                if (CheckInRoomModelObc.Any() && SelectHousePlan != null)
                {
                    CheckInRoomModelObc[0].BottomSelectHousePlan = this.SelectHousePlan;

                    foreach (CheckInRoomModel roomModel in CheckInRoomModelObc)
                    {
                        roomModel.BottomSelectHousePlan = this.SelectHousePlan; 
                        // For every other plan the price is recomputed from the active standard
                        // and written to TuOrder._price. That happens once per room, but each
                        // lookup uses this.RoomCode rather than the room's own code, so every room
                        // ends up with the same price.
                        if (!roomModel.BottomSelectHousePlan.Equals(Constants.FJFASGFJ))
                        {
                            if (this.NormalStandard)
                            {
                                GetNormalPrice();
                            }
                            else if (this.PreferentialStandard)
                            {
                                GetSpecialPrice();
                            }
                            else if (this.HourStandard)
                            {
                                GetHourPrice();
                            }

                            if (CheckInRoomModelObc.Count > 0)
                            {
                                foreach (Model.UserModels.CheckInRoomModel crim in CheckInRoomModelObc)
                                {
                                    // Each room's bottom order takes the freshly computed TuOrder
                                    // price, so all room rows show one shared price after a plan
                                    // change.
                                    crim.BottomTuOrder._price = TuOrder._price;
                                }
                            }
                        }
                        else
                        {
                            // Rooms on the FJFASGFJ plan keep that plan and are not repriced,
                            // leaving the current price in place for editing.
                            roomModel.BottomSelectHousePlan = Constants.FJFASGFJ;
                        }

                    }
                   
                }

                // A null plan leaves PriceIsEnable as it was.
                if (_selectHousePlan != null)
                {
                    if (_selectHousePlan.Equals(Constants.FJFASGFJ))
                    {
                        this.PriceIsEnable = true;
                    }
                    else
                    {
                        this.PriceIsEnable = false;
                    }
                }
            }
        }

        /// <summary>
        /// 房价方案列表
        /// </summary>
        public ObservableCollection<string> HousePlanObc
        {
            get
            {
                // The list is built once with FJFASK first and FJFASGFJ second. The permission
                // fallback in SelectHousePlan relies on index 0 existing.
                if (_housePlanObc == null)
                {
                    _housePlanObc = new ObservableCollection<string>();
                    _housePlanObc.Add(Constants.FJFASK);
                    _housePlanObc.Add(Constants.FJFASGFJ);
                }
                return _housePlanObc;

            }
            set
            {
                _housePlanObc = value;
                this.RaisePropertyChanged("HousePlanObc");
            }
        }
      
        /// <summary>
        /// 选中的入住标准
        /// </summary>
        public CheckInStandard SelectCheckInStandard
        {
            get
            {
                // Reading never gives null: an empty CheckInStandard is created and kept on first
                // access.
                return _selectCheckInStandard ?? (_selectCheckInStandard = new CheckInStandard() );
            }
            set
            {
                _selectCheckInStandard = value;
                this.RaisePropertyChanged("SelectCheckInStandard");                
                DateTime dt;
                DateTime? outTime;
                string Day;
                string OutTimeStr;
                string OutTimeStr2;

                // Only the hourly and preferential standards set a due check-out time and a price
                // here. For any other standard only the room rows below are updated.
                if (this.HourStandard)//钟点入住
                {
                    // An hourly stay ends a TimeLength number of hours after the current time from
                    // HotelConnect, or 3 hours after it when the standard has no length.
                    if (SelectCheckInStandard.TimeLength > 0&&SelectCheckInStandard.TimeLength!=null)//钟点时长不为0
                    {
                        this.TuOrder._due_check_out_time = HotelConnect.GetDateTime().AddHours(Convert.ToDouble(SelectCheckInStandard.TimeLength));
                    }
                    else
                    {
                        this.TuOrder._due_check_out_time = HotelConnect.GetDateTime().AddHours(3);
                    }
                    GetHourPrice();
                }
                else if (this.PreferentialStandard)//优惠标准
                {
                    dt = HotelConnect.GetDateTime();
                    outTime = SelectCheckInStandard.OutTime;
                    Day = string.Empty;
                    OutTimeStr = string.Empty;
                    OutTimeStr2 = string.Empty;
                    if (outTime != null)
                    {
                        // The time of day of OutTime is formatted and parsed back with
                        // Convert.ToDateTime. A time-only string parses onto the current date, so
                        // the comparison is against today's date at that time.
                        OutTimeStr = ((DateTime)outTime).ToShortTimeString();//获取具体时间
                        // Example: OutTime 14:00 with a hotel time of 15:10 is already past, so
                        // the departure becomes tomorrow at 14:00; at 09:00 it stays today at
                        // 14:00.
                        if (System.DateTime.Compare(dt, Convert.ToDateTime(OutTimeStr)) == 1)//当前时间大于离店时间
                        {
                            Day = dt.AddDays(1).ToShortDateString();
                        }
                        else
                        {
                            Day = dt.ToShortDateString();
                        }
                        OutTimeStr2 = ((DateTime)outTime).ToString("HH:mm");
                        // The date and the HH:mm time are joined as text and parsed again, so both
                        // the short-date format and the parse use the current culture.
                        this.TuOrder._due_check_out_time = DateTime.Parse(Day + " " + OutTimeStr2);

                    }
                    else
                    {
                        // With no out time on the standard, the departure defaults to noon, or the
                        // next day's noon if noon has passed.
                        this.TuOrder._due_check_out_time = NoonDeparture(dt);
                    }
                    GetSpecialPrice();
                }
                if(CheckInRoomModelObc.Any())
                {
                    foreach(CheckInRoomModel  CheckInRoomModel in CheckInRoomModelObc)
                    {
                        // Every room row receives the same standard instance, so the rows share
                        // the standard object that is selected.
                        CheckInRoomModel.BottomSelectCheckInStandard=this.SelectCheckInStandard;     
                    }
                }
                
            }
        }

        /// <summary>
        /// 获取钟点房价
        /// </summary>
        private void GetHourPrice()
        {
            // GetCurRoom fills the curRoom field from this.RoomCode, and the lookups below read
            // its room type code. If no room is found, the price is left untouched.
            GetCurRoom(this.RoomCode);
            if (curRoom != null)
            {
                TRHourRoomPrice[] spArr = RoomConnect.SearchRHourRoomPrice(new TRHourRoomPrice() { _z_code = this.SelectCheckInStandard.StandardCode, _room_code = curRoom._room_type_code });
                // Only the first matching hourly price is used. With none, the room type's hourly
                // price applies, and if the room type is also missing TuOrder._price keeps its
                // previous value.
                if (spArr.Any())//房型存在特殊价
                {
                    this.TuOrder._price = spArr[0]._price;
                }
                else //不存在执行表价
                {
                    TRRoomType[] rtArr = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = curRoom._room_type_code });

                    if (rtArr.Any())
                    {
                        this.TuOrder._price = rtArr[0]._hours_price;
                    }
                }
            }
        }

        /// <summary>
        /// 获取优惠房价
        /// </summary>
        private void GetSpecialPrice()
        {
            GetCurRoom(this.RoomCode);
            if (curRoom != null)
            {

                // The standard's code is used as the plan code, and the first special price for
                // the room type wins. Otherwise the room type's market price applies, and if
                // neither exists the price is unchanged.
                TRSpecialRoomPrice[] spArr = RoomConnect.SearchRSpecialRoomPrice(new TRSpecialRoomPrice() { _plan_code = this.SelectCheckInStandard.StandardCode, _room_code = curRoom._room_type_code });
                if (spArr.Any())//房型存在特殊价
                {
                    this.TuOrder._price = spArr[0]._full_price;
                }
                else //不存在执行表价
                {
                    TRRoomType[] rtArr = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = curRoom._room_type_code });

                    if (rtArr.Any())
                    {
                        this.TuOrder._price = rtArr[0]._market_price;
                    }
                }
            }
        }

        /// <summary>
        /// 获取现场协议房价
        /// </summary>
        private void GetNormalPrice()
        {
            // Each customer type has its own price table, with a field of the room type as
            // fallback: member discount or _members_price, protocol price or _agreement_price,
            // intermediary room price or _mediation_price, and for any other type the
            // system-default member type's discount or _individual_price. When nothing matches,
            // the previous price stays.
            switch (this.SelectCustomer.CustomerType)
            {
                case "1"://会员
                    ObservableCollection<TUMemberType> mtArr = UserConnect.SearchUMemberType(new TUMemberType() { _type_code = this.SelectCustomer.MemberType });
                    // A member with no matching member type record gets no price from this method,
                    // not even the room type fallback.
                    if (mtArr.Count > 0)
                    {
                        GetCurRoom(this.RoomCode);
                        if (curRoom != null)
                        {
                           
                            ObservableCollection<TURoomPrice> rpArr = UserConnect.QueryURoomPrice(new TURoomPrice() { _type_code = this.SelectCustomer.MemberType, _roomtype_code = curRoom._room_type_code });
                            if (rpArr.Any())
                            {
                                this.TuOrder._price = rpArr[0]._discount_price;
                                return;
                            }
                            else
                            {
                                TRRoomType[] rtArr = RoomConnect.SearchRRoomType(new TRRoomType() {_room_type_code=curRoom._room_type_code}) ;
                                if (rtArr.Any())
                                {
                                    this.TuOrder._price = rtArr[0]._members_price;
                                    return;
                                }

                            }
                        }
                    }
                    break;
                case "2"://单位
                    GetCurRoom(this.RoomCode);
                    if (curRoom != null)
                    {
                        // Protocol prices are keyed by the customer's code as the archive number
                        // together with the room type.
                        ObservableCollection <TUProtocolPrice> uppArr = UserConnect.SearchUProtocolPrice(new TUProtocolPrice() { _archives_no = this.SelectCustomer.CustomerCode, _room_type_code = curRoom._room_type_code });
                        if (uppArr.Any())
                        {
                            this.TuOrder._price = uppArr[0]._price;
                            return;
                        }
                        else
                        {
                            TRRoomType[] rtArr = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = curRoom._room_type_code });
                            if (rtArr.Any())
                            {
                                this.TuOrder._price = rtArr[0]._agreement_price;
                                return;
                            }

                        }

                    }


                    break;
                case "3"://中介
                    GetCurRoom(this.RoomCode);
                    if (curRoom != null)
                    {
                        ObservableCollection<TUMedRakeBack> mrbArr = UserConnect.SearchUMedRakeBack(new TUMedRakeBack()
                        {
                            _medi_code = this.SelectCustomer.CustomerCode,
                            _room_type_code = curRoom._room_type_code,
                        });
                        if (mrbArr.Any())
                        {
                            this.TuOrder._price = mrbArr[0]._room_price;
                            return;
                        }
                        else
                        {
                            TRRoomType[] rtArr = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = curRoom._room_type_code });
                            if (rtArr.Any())
                            {
                                this.TuOrder._price = rtArr[0]._mediation_price;
                                return;
                            }

                        }
                    }

                    break;
                default:
                    // Any other type, including the "4" entry of the customer type list, is priced
                    // through the first member type whose _system_default is "0". If there is no
                    // such type, the price is not changed.
                    ObservableCollection<TUMemberType> psArr = UserConnect.SearchUMemberType(new TUMemberType() { _system_default = "0" });
                    if (psArr.Count > 0)
                    {
                        GetCurRoom(this.RoomCode);
                        if (curRoom != null)
                        {
                            ObservableCollection<TURoomPrice> rpArr = UserConnect.QueryURoomPrice(new TURoomPrice() { _type_code = psArr[0]._type_code, _roomtype_code = curRoom._room_type_code });
                            if (rpArr.Any())
                            {
                                this.TuOrder._price = rpArr[0]._discount_price;
                                return;
                            }
                            else
                            {
                                TRRoomType[] rtArr = RoomConnect.SearchRRoomType(new TRRoomType() { _room_type_code = curRoom._room_type_code });
                                if (rtArr.Any())
                                {
                                    this.TuOrder._price = rtArr[0]._individual_price;
                                }
                            }

                        }

                    }
                    break;
            }
        }

        /// <summary>
        /// 是否可编辑房间属性
        /// </summary>
        public bool SelectRoomIsEnable
        {
            get
            {

                return _selectRoomIsEnable;
            }
            set
            {
                _selectRoomIsEnable = value;
                this.RaisePropertyChanged("SelectRoomIsEnable");
            }
        }

        /// <summary>
        /// 入住标准列表
        /// </summary>
        public ObservableCollection<CheckInStandard> CheckInStandardObc
        {
            get
            {

                return _checkInStandardObc ?? (_checkInStandardObc = new ObservableCollection<CheckInStandard>());
            }
            set
            {
                _checkInStandardObc = value;
                this.RaisePropertyChanged("CheckInStandardObc");
            }
        }

        /// <summary>
        /// 主订单实体
        /// </summary>
        public TUOrder TuOrder
        {
            get
            {

                // A new order starts with _account_to, _need_breakfast and _free_talk set to 1
                // before any field is bound.
                return _tuOrder ?? (_tuOrder = new TUOrder() { _account_to = 1, _need_breakfast = 1, _free_talk = 1 });
            }
            set
            {
                _tuOrder = value;
                this.RaisePropertyChanged("TuOrder");
            }
        }

        /// <summary>
        /// 客户类型列表，用于宾客类型下拉列表控件的物理构造
        /// </summary>
        public ObservableCollection<CustomerType> CustomerType
        {
            get
            {
                // Built once with the "4" entry first. Reading the list also selects that first
                // entry by writing the backing field directly, without raising a change.
                // SelectCustomerType therefore stays null until this list has been read.
                if (_customerTypeObc == null)
                {
                    _customerTypeObc = new ObservableCollection<CustomerType>();
                    _customerTypeObc.Add(new CustomerType() { CustType = "4", CustName = Constants.KYSK });
                    _customerTypeObc.Add(new CustomerType() { CustType = "1", CustName = Constants.KYHY });
                    _customerTypeObc.Add(new CustomerType() { CustType = "2", CustName = Constants.KYDW });
                    _customerTypeObc.Add(new CustomerType() { CustType = "3", CustName = Constants.KYZJ });
                    _selecCustomerType = _customerTypeObc[0];
                }
                return _customerTypeObc;
            }
            set
            {
                _customerTypeObc = value;
                this.RaisePropertyChanged("CustomerType");
            }
        }

        /// <summary>
        /// 客户类型列表，用于宾客类型下拉列表控件关联绑定
        /// </summary>
        public CustomerType SelectCustomerType
        {
            get
            {
                return _selecCustomerType;
            }
            set
            {
                _selecCustomerType = value;
                this.RaisePropertyChanged("SelectCustomerType");
            }
        }

        /// <summary>
        /// 客户列表（会员，中介，单位，散客）使用该对象进行数据绑定
        /// </summary>
        public CheckInCustomer SelectCustomer
        {
            get
            {

                // Never returns null: an empty CheckInCustomer is created on first read.
                // GetNormalPrice reads CustomerType from it, so a fresh customer takes the default
                // pricing branch.
                return _selectCustomer ?? (_selectCustomer = new CheckInCustomer());
            }
            set
            {
                _selectCustomer = value;
                this.RaisePropertyChanged("SelectCustomer");
            }
        }

        /// <summary>
        /// 接待人实体，用于处理接待人信息
        /// </summary>
        public TUGuest MainGuest
        {
            get
            {
                return _mainGuest ?? (_mainGuest = new TUGuest());
            }
            set
            {
                _mainGuest = value;
                this.RaisePropertyChanged("MainGuest");
            }
        }

        /// <summary>
        /// 随行宾客集合对象
        /// </summary>
        public ObservableCollection<TUGuest> TuGuestCollection
        {
            get
            {
                return _tuGuestCollection ?? (_tuGuestCollection = new ObservableCollection<TUGuest>());
            }
            set
            {
                _tuGuestCollection = value;
                this.RaisePropertyChanged("TuGuestCollection");
            }
        }

        /// <summary>
        /// 证件类型实体集合
        /// </summary>
        public List<CertModel> CertModelList
        {
            get
            {
                // Built once from the certificate constants. Each constant's _second_value becomes
                // the type code and its _name the display name; later changes to the cached
                // constants are not picked up by this list.
                if (_certModelList == null)
                {
                    _certModelList = new List<CertModel>();

                    ObservableCollection<THSysConstant> thscArr = GetCertModelList();
                    foreach (THSysConstant thsc in thscArr)
                    {
                        CertModel cm = new CertModel();
                        cm.CertType = thsc._second_value;
                        cm.CertName = thsc._name;
                        _certModelList.Add(cm);
                    }
                }

                return _certModelList;
            }
            set
            {
                _certModelList = value;
                this.RaisePropertyChanged("CertModelList");
            }
        }
        /// <summary>
        /// 获取证件类型（先从缓存中在读取，如果没有就从数据写入到缓存）
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<THSysConstant> GetCertModelList()
        {
            ObservableCollection<THSysConstant> ThscObc = null;
            try
            {

                // On a cache miss the constants of type Constants.ZJ are queried and stored under
                // ZJLX with a lifetime argument of 480. Later calls read that cached collection
                // until it expires.
                if (!CacheHelper.IsContains(casheEnum.ZJLX))//如果为空了
                {
                    //查询各个证件类型
                    ThscObc = HotelConnect.SearchHSysConstant(new THSysConstant() { _type = Constants.ZJ });
                    CacheHelper.Add(casheEnum.ZJLX, ThscObc, 480);
                }
                else//如果不为空
                {
                    ThscObc = CacheHelper.Get<ObservableCollection<THSysConstant>>(casheEnum.ZJLX);

                }


            }
            catch (Exception)
            {
                // The catch only rethrows, so query and cache exceptions reach the caller
                // unchanged.
                throw;
            }
            return ThscObc;
        }
        /// <summary>
        /// 证件类型实体
        /// </summary>
        public CertModel CertModel
        {
            get
            {
                // Created empty on first read so a binding always has an object to write into.
                if (_certModel == null)
                {
                    _certModel = new CertModel();
                }
                return _certModel;
            }
            set
            {
                _certModel = value;
                this.RaisePropertyChanged("CertModel");
            }
        }

        /// <summary>
        /// 性别实体集合，作为性别下拉列表构造数据源
        /// </summary>
        public List<SexModel> SexList
        {
            get
            {
                // Two fixed entries: Id 1 for Constants.XBN and Id 2 for Constants.XBV.
                if (_sexList == null)
                {
                    _sexList = new List<SexModel>();
                    _sexList.Add(new SexModel() { Id = 1, Sex = Constants.XBN });
                    _sexList.Add(new SexModel() { Id = 2, Sex = Constants.XBV });
                }
                return _sexList;
            }
            set
            {
                _sexList = value;
                this.RaisePropertyChanged("SexList");
            }
        }
        /// <summary>
        /// 性别下拉列表绑定的性别对象
        /// </summary>
        public SexModel SexModel
        {
            get
            {
                if (_sexModel == null)
                {
                    _sexModel = new SexModel();
                }
                return _sexModel;
            }
            set
            {
                _sexModel = value;
                this.RaisePropertyChanged("SexModel");
            }
        }

        /// <summary>
        /// 获取用户集合
        /// </summary>
        public ObservableCollection<HUser> ThUserList
        {
            get
            {
                // Created empty on first read and filled only through the setter or by callers
                // adding to it.
                if (this._thUserList == null)
                {
                    this._thUserList = new ObservableCollection<HUser>();
                }
                return _thUserList;
            }
            set
            {
                _thUserList = value;
                this.RaisePropertyChanged("ThUserList");
            }
        }

        /// <summary>
        /// 获取用户集合
        /// </summary>
        public HUser ThUserModel
        {
            get
            {
                // Created empty on first read so bindings never see null.
                if (this._thUserModel == null)
                {
                    this._thUserModel = new HUser();
                }
                return _thUserModel;
            }
            set
            {
                _thUserModel = value;
                this.RaisePropertyChanged("ThUserModel");
            }
        }

        /// <summary>
        /// 是否开启vm模板
        /// </summary>
        public bool IsOpenVm
        {
            get
            {
                // A plain flag with change notification; nothing in these members reads it.
                return _isOpenVm;
            }
            set
            {
                _isOpenVm = value;
                this.RaisePropertyChanged("IsOpenVm");
            }
        }

        #endregion
        #endregion
    }
}
