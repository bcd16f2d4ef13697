/*
 * Forwards the front desk's check-in calls to Service: guest, member, company, agent and price
 * lookups, the check-in itself and its log, and order, team and reservation reads and updates.
 * Each method passes its arguments through in the same order and returns the service's result
 * unchanged, so any checking or business rule sits behind Service. The calls share only the static
 * Service property, which must be set before the first one. No call here depends on another having
 * run.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Common.OperationRemindServiceReference;
using Model.HotelModels;
using Model.UserModels;
using Model.UserService;

namespace Model.ServiceConnect
{
    public static partial class UserConnect
    {
        public static string CheckAliOfflineRegistration(string hotelCode)
        {
            return Service.CheckAliOfflineRegistration(hotelCode);
        }

        public static string CheckQualification(TUOrder order, TUGuest guest)
        {
            return Service.CheckQualification(order, guest);
        }

        public static string HandleCreditCheckIn(TUOrder order, TUReserve reserve, TUGuest guest)
        {
            return Service.HandleCreditCheckIn(order, reserve, guest);
        }

        public static ObservableCollection<TUGuest> SearchUGuest(TUGuest filter)
        {
            return Service.SearchUGuest(filter);
        }

        public static ObservableCollection<MemberClient> QueryUMember(TUMember filter)
        {
            return Service.QueryUMember(filter);
        }

        public static ObservableCollection<TUMember> SearchUMember(TUMember filter)
        {
            return Service.SearchUMember(filter);
        }

        public static ObservableCollection<TUMemberType> SearchUMemberType(TUMemberType filter)
        {
            return Service.SearchUMemberType(filter);
        }

        public static ObservableCollection<TUProtocolUnit> SearchUProtocolUnit(TUProtocolUnit filter)
        {
            return Service.SearchUProtocolUnit(filter);
        }

        public static ObservableCollection<TUMedi> SearchUMedi(TUMedi filter)
        {
            return Service.SearchUMedi(filter);
        }

        public static ObservableCollection<TURoomPrice> QueryURoomPrice(TURoomPrice filter)
        {
            return Service.QueryURoomPrice(filter);
        }

        public static ObservableCollection<TUProtocolPrice> SearchUProtocolPrice(TUProtocolPrice filter)
        {
            return Service.SearchUProtocolPrice(filter);
        }

        public static ObservableCollection<TUMedRakeBack> SearchUMedRakeBack(TUMedRakeBack filter)
        {
            return Service.SearchUMedRakeBack(filter);
        }

        public static ObservableCollection<TUMaleModel> SearchUMaleModel(TUMaleModel filter)
        {
            return Service.SearchUMaleModel(filter);
        }

        /// <summary>
        /// The twelve arguments reach Service.CheckIn in this exact order. checkInType and logCode
        /// are both strings, so swapping them here would still compile; keep this list in step with
        /// the method's own parameters.
        /// </summary>
        public static string CheckIn(TUGuest mainGuest, TUOrder mainOrder, TRRoom[] rooms, string checkInType, TUReserve reserve, TUTeam team, List<THSysConstant> teamChargeCodes, TUReserveRoom[] reserveRooms, TUTogether[] companions, TUCheckIn[] checkIns, THUser operatorUser, string logCode)
        {
            return Service.CheckIn(mainGuest, mainOrder, rooms, checkInType, reserve, team, teamChargeCodes, reserveRooms, companions, checkIns, operatorUser, logCode);
        }

        /// <summary>
        /// CheckInNew takes the check-in kind as a CheckIntype value rather than a string and
        /// returns a CheckInResponse object instead of a string. Guest, order and operator are not
        /// passed separately here.
        /// </summary>
        public static CheckInResponse CheckInNew(CheckIntype type, TUReserve reserve, TUTeam team, TUReserveRoom[] reserveRooms, TUCheckIn[] checkIns)
        {
            return Service.CheckInNew(type, reserve, team, reserveRooms, checkIns);
        }

        public static string SaveUCheckInLog(TUCheckInLog log)
        {
            return Service.SaveUCheckInLog(log);
        }

        /// <summary>
        /// Takes a list of orders, where the other check-in calls take a single order.
        /// </summary>
        public static string QunarCheckIn(List<TUOrder> orders, TUReserve reserve, TUGuest guest)
        {
            return Service.QunarCheckIn(orders, reserve, guest);
        }

        /// <summary>
        /// QueryUOrder and SearchAllOrderRela both filter by a TUOrder but return different row
        /// shapes: AccountsOrder rows here, and OrderRelaRoom rows with room and room-type titles
        /// in the next method.
        /// </summary>
        public static ObservableCollection<AccountsOrder> QueryUOrder(TUOrder filter)
        {
            return Service.QueryUOrder(filter);
        }

        public static ObservableCollection<OrderRelaRoom> SearchAllOrderRela(TUOrder filter)
        {
            return Service.SearchAllOrderRela(filter);
        }

        public static ObservableCollection<TUTeam> SearchUTeam(TUTeam filter)
        {
            return Service.SearchUTeam(filter);
        }

        public static ObservableCollection<TUHistoryOrder> SearchUHistoryOrder(TUHistoryOrder filter)
        {
            return Service.SearchUHistoryOrder(filter);
        }

        /// <summary>
        /// The update calls pass the whole object and hand back the service's string as is; the
        /// caller must read that string to learn the outcome.
        /// </summary>
        public static string UpdateUReserve(TUReserve reserve)
        {
            return Service.UpdateUReserve(reserve);
        }

        public static string UpdateUReserveRoom(TUReserveRoom reserveRoom)
        {
            return Service.UpdateUReserveRoom(reserveRoom);
        }
    }
}
