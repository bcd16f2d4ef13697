using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common.OperationRemindServiceReference;
using Model.HotelModels;
using Model.UserModels;

namespace Model.UserService
{
    /// <summary>
    /// Check-in: guests, members, customers and their prices, the check-in itself and what is
    /// read back after it (orders, relations, teams), the log and the credit-stay partner.
    /// </summary>
    public partial interface IUserService
    {
        /// <summary>"1" = the hotel signed up for the partner's credit stay, "0" = not signed, "-1" = unknown.</summary>
        string CheckAliOfflineRegistration(string hotelCode);

        /// <summary>"成功" = the guest qualifies, "1" = may sign up now, "0" = not qualified, other text = error.</summary>
        string CheckQualification(TUOrder order, TUGuest guest);

        /// <summary>Text starting with "成功" on success (the rest is a remark for the slip), else the error.</summary>
        string HandleCreditCheckIn(TUOrder order, TUReserve reserve, TUGuest guest);

        /// <summary>_spell matches by prefix; every other set member by equality.</summary>
        ObservableCollection<TUGuest> SearchUGuest(TUGuest filter);

        ObservableCollection<MemberClient> QueryUMember(TUMember filter);

        ObservableCollection<TUMember> SearchUMember(TUMember filter);

        ObservableCollection<TUMemberType> SearchUMemberType(TUMemberType filter);

        ObservableCollection<TUProtocolUnit> SearchUProtocolUnit(TUProtocolUnit filter);

        ObservableCollection<TUMedi> SearchUMedi(TUMedi filter);

        ObservableCollection<TURoomPrice> QueryURoomPrice(TURoomPrice filter);

        ObservableCollection<TUProtocolPrice> SearchUProtocolPrice(TUProtocolPrice filter);

        ObservableCollection<TUMedRakeBack> SearchUMedRakeBack(TUMedRakeBack filter);

        ObservableCollection<TUMaleModel> SearchUMaleModel(TUMaleModel filter);

        /// <summary>
        /// The check-in window's save: checkInType "1" walk-in, "2" booking, "3" team walk-in,
        /// "4" team booking. Returns "成功" (Common.Constants.SUCCESS) or the error text.
        /// </summary>
        string CheckIn(TUGuest mainGuest, TUOrder mainOrder, TRRoom[] rooms, string checkInType, TUReserve reserve, TUTeam team, List<THSysConstant> teamChargeCodes, TUReserveRoom[] reserveRooms, TUTogether[] companions, TUCheckIn[] checkIns, THUser operatorUser, string logCode);

        /// <summary>
        /// The new check-in window's save; OrderNoList[i] is the order made for checkIns[i].
        /// </summary>
        CheckInResponse CheckInNew(CheckIntype type, TUReserve reserve, TUTeam team, TUReserveRoom[] reserveRooms, TUCheckIn[] checkIns);

        string SaveUCheckInLog(TUCheckInLog log);

        /// <summary>The OTA partner's check-in of a reservation's orders; "成功" or the error text.</summary>
        string QunarCheckIn(List<TUOrder> orders, TUReserve reserve, TUGuest guest);

        /// <summary>Orders with their account view; the room's current in-house order first.</summary>
        ObservableCollection<AccountsOrder> QueryUOrder(TUOrder filter);

        /// <summary>Every order of the same check-in (relation code) as the order with filter._order_no.</summary>
        ObservableCollection<OrderRelaRoom> SearchAllOrderRela(TUOrder filter);

        ObservableCollection<TUTeam> SearchUTeam(TUTeam filter);

        /// <summary>A guest's past stays, oldest first.</summary>
        ObservableCollection<TUHistoryOrder> SearchUHistoryOrder(TUHistoryOrder filter);

        /// <summary>"成功" when saved.</summary>
        string UpdateUReserve(TUReserve reserve);

        string UpdateUReserveRoom(TUReserveRoom reserveRoom);
    }
}
