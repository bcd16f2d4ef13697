// Stand-in for the remote hotel service: implements the service contracts over in-memory
// tables that are loaded at start from HotelData.xml beside this file. Saves are kept in memory
// for as long as the program runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Model;
using Model.HotelService;
using Model.UserService;

namespace HotelServer
{
    /// <summary>
    /// The tables of the data file.
    /// </summary>
    public partial class HotelData
    {
        public THHotel Hotel = new THHotel();
        public List<HUser> Users = new List<HUser>();
        public List<TUBreakfastVoucher> BreakfastVouchers = new List<TUBreakfastVoucher>();
    }

    public partial class HotelServer : IUserService
    {
        private readonly HotelData _data;

        public HotelServer(HotelData data)
        {
            _data = data;
        }

        public HotelData Data
        {
            get { return _data; }
        }

        public static HotelServer Load(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                HotelData data = (HotelData)new XmlSerializer(typeof(HotelData)).Deserialize(stream);
                HotelServer server = new HotelServer(data);
                server.MoveSeedDatesToToday();
                server.MoveRoomSeedDatesToToday();
                return server;
            }
        }

        /// <summary>
        /// Query by example: every public member of the filter that is not null (nor an empty
        /// string) must equal the row's; the members named in skip are left to the caller. The
        /// tables are read under the same lock as the check-ins write them.
        /// </summary>
        internal IEnumerable<T> Query<T>(IEnumerable<T> table, T filter, params string[] skip)
        {
            List<KeyValuePair<PropertyInfo, object>> conditions = new List<KeyValuePair<PropertyInfo, object>>();
            if (filter != null)
            {
                foreach (PropertyInfo property in typeof(T).GetProperties())
                {
                    Type type = property.PropertyType;
                    bool nullable = !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
                    object value = property.GetIndexParameters().Length == 0 && nullable ? property.GetValue(filter, null) : null;
                    if (value != null && !"".Equals(value) && !skip.Contains(property.Name))
                    {
                        conditions.Add(new KeyValuePair<PropertyInfo, object>(property, value));
                    }
                }
            }
            lock (_data)
            {
                return table.Where(row => conditions.All(c => c.Value.Equals(c.Key.GetValue(row, null)))).Select(Copy).ToList();
            }
        }

        /// <summary>
        /// A fresh copy of a row, so that callers that change what they get leave the table as it is.
        /// </summary>
        internal static T Copy<T>(T row)
        {
            T copy = (T)Activator.CreateInstance(row.GetType());
            foreach (PropertyInfo property in row.GetType().GetProperties())
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(copy, property.GetValue(row, null), null);
                }
            }
            return copy;
        }
    }
}
