// Stand-in for the remote hotel service: the hotel's own tables (check-in standards, system
// constants, stored files, account balances), its clock, the operator list
// (warehouse service), the bill numbers (serial-number service) and the hourly and special-price
// plans of the room service.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Model;
using Model.HotelModels;
using Model.HotelService;
using Model.RoomService;
using Model.SerialNoService;
using Model.WareHouseService;

namespace HotelServer
{
    public partial class HotelData
    {
        /// <summary>check-in standards (入住标准)</summary>
        public List<THStandard> Standards = new List<THStandard>();
        /// <summary>system constants: the certificate types (_type ZJ, row i has _second_value "i"), the guest notice (_code PRINTKNOW)</summary>
        public List<THSysConstant> SysConstants = new List<THSysConstant>();
        public List<TRHourRoom> HourRooms = new List<TRHourRoom>();
        public List<TRHourRoomPrice> HourRoomPrices = new List<TRHourRoomPrice>();
        public List<TRSpecialRoom> SpecialRooms = new List<TRSpecialRoom>();
        public List<TRSpecialRoomPrice> SpecialRoomPrices = new List<TRSpecialRoomPrice>();
        /// <summary>stored files such as the guests' photos</summary>
        public List<BlobFile> BlobFiles = new List<BlobFile>();
        /// <summary>the balances of the accounts of past stays</summary>
        public List<AccountBalance> AccountBalances = new List<AccountBalance>();
        /// <summary>the last number given per kind and day</summary>
        public List<SerialCounter> SerialCounters = new List<SerialCounter>();
    }

    /// <summary>
    /// A stored file: the table and row it belongs to, its kind and its bytes.
    /// </summary>
    public class BlobFile
    {
        public string Table;
        public long Id;
        public string Kind;
        public byte[] Data;
    }

    /// <summary>
    /// The balance of one account (_no = the stay's account number); Zxf = all spent on it.
    /// </summary>
    public class AccountBalance
    {
        public string _no;
        public float? Zxf;
    }

    /// <summary>
    /// The last number given for a kind of number on one day (yyyyMMdd).
    /// </summary>
    public class SerialCounter
    {
        public string Kind;
        public string Day;
        public int Last;
    }

    public partial class HotelServer : IHotelService, ISerialNoService, IWareHouseService
    {
        public DateTime GetDateTime()
        {
            return DateTime.Now;
        }

        public ObservableCollection<THStandard> SearchHStandard(THStandard filter)
        {
            return new ObservableCollection<THStandard>(Query(_data.Standards, filter));
        }

        public ObservableCollection<THSysConstant> SearchHSysConstant(THSysConstant filter)
        {
            return new ObservableCollection<THSysConstant>(Query(_data.SysConstants, filter));
        }

        /// <summary>
        /// The bytes stored for that table, row and kind; null when nothing is stored.
        /// </summary>
        public byte[] SearchBlobFile(string tableName, long id, string kind)
        {
            lock (_data)
            {
                BlobFile file = _data.BlobFiles.LastOrDefault(f => f.Table == tableName && f.Id == id && f.Kind == kind);
                return file == null || file.Data == null ? null : (byte[])file.Data.Clone();
            }
        }

        /// <summary>
        /// Stores (or replaces) the bytes of a table's row of one kind.
        /// </summary>
        internal void SaveBlobFile(string tableName, long id, string kind, byte[] data)
        {
            _data.BlobFiles.RemoveAll(f => f.Table == tableName && f.Id == id && f.Kind == kind);
            _data.BlobFiles.Add(new BlobFile { Table = tableName, Id = id, Kind = kind, Data = (byte[])data.Clone() });
        }

        /// <summary>
        /// The balance of the account filter._no (all accounts when it is empty).
        /// </summary>
        public ObservableCollection<AccountsYuee> SelectHAccountsYuee(THAccounts filter)
        {
            string accountNo = filter == null ? null : filter._no;
            lock (_data)
            {
                return new ObservableCollection<AccountsYuee>(_data.AccountBalances
                    .Where(b => string.IsNullOrEmpty(accountNo) || b._no == accountNo)
                    .Select(b => new AccountsYuee { Zxf = b.Zxf }));
            }
        }

        /// <summary>
        /// The next number of a bill kind: the kind, today's date and a running number of the day,
        /// e.g. RZD202612130001.
        /// </summary>
        public string GetBillNo(string billKind)
        {
            lock (_data)
            {
                return NextSerial(billKind ?? "");
            }
        }

        /// <summary>
        /// All operators (the filter has no members).
        /// </summary>
        public ObservableCollection<HUser> QueryHUser(THUser filter)
        {
            return new ObservableCollection<HUser>(Query(_data.Users, null));
        }

        public TRHourRoom[] SearchRHourRoom(TRHourRoom filter)
        {
            return Query(_data.HourRooms, filter).ToArray();
        }

        /// <summary>
        /// By example; filter._room_code holds a room-type code, as the price rows do.
        /// </summary>
        public TRHourRoomPrice[] SearchRHourRoomPrice(TRHourRoomPrice filter)
        {
            return Query(_data.HourRoomPrices, filter).ToArray();
        }

        public TRSpecialRoom[] SearchRSpecialRoom(TRSpecialRoom filter)
        {
            return Query(_data.SpecialRooms, filter).ToArray();
        }

        /// <summary>
        /// By example; filter._room_code holds a room-type code, as the price rows do.
        /// </summary>
        public TRSpecialRoomPrice[] SearchRSpecialRoomPrice(TRSpecialRoomPrice filter)
        {
            return Query(_data.SpecialRoomPrices, filter).ToArray();
        }

        /// <summary>
        /// The next number of a kind for today: kind + yyyyMMdd + a four-digit running number.
        /// The caller holds the lock.
        /// </summary>
        internal string NextSerial(string kind)
        {
            string day = DateTime.Now.ToString("yyyyMMdd");
            SerialCounter counter = _data.SerialCounters.FirstOrDefault(c => c.Kind == kind && c.Day == day);
            if (counter == null)
            {
                counter = new SerialCounter { Kind = kind, Day = day, Last = 0 };
                _data.SerialCounters.Add(counter);
            }
            counter.Last++;
            return kind + day + counter.Last.ToString("D4");
        }
    }
}
