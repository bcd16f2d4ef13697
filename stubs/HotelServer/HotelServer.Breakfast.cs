// Stand-in for the remote hotel service: breakfast vouchers.
using System;
using System.Collections.Generic;
using System.Linq;
using Model.UserModels;
using Model.UserService;

namespace HotelServer
{
    public partial class HotelServer
    {
        /// <summary>
        /// Vouchers of one room (trimmed; blank means all), with a valid date inside the inclusive
        /// bounds _valid_date1.._valid_date (a null bound is open) and of the given state, newest
        /// first, cut to the page asked for (the first page is 1).
        /// </summary>
        public DataPage<TUBreakfastVoucher> SearchBreakfastVoucherPage(TUBreakfastVoucher filter, PageUtil page)
        {
            string roomNo = filter._roomNo == null ? "" : filter._roomNo.Trim();
            List<TUBreakfastVoucher> rows = Query(_data.BreakfastVouchers, filter, "_roomNo", "_valid_date1", "_valid_date")
                .Where(v => roomNo == "" || v._roomNo == roomNo)
                .Where(v => filter._valid_date1 == null || v._valid_date >= filter._valid_date1)
                .Where(v => filter._valid_date == null || v._valid_date <= filter._valid_date)
                .OrderByDescending(v => v._valid_date).ThenByDescending(v => v._createTime)
                .ToList();
            DataPage<TUBreakfastVoucher> result = new DataPage<TUBreakfastVoucher>();
            result.Total = rows.Count;
            result.PageIndex = page._pageIndex;
            foreach (TUBreakfastVoucher row in rows.Skip((page._pageIndex - 1) * page._pagesize).Take(page._pagesize))
            {
                result.List.Add(row);
            }
            return result;
        }

        public void SaveUBreakfastVoucher(TUBreakfastVoucher voucher)
        {
            _data.BreakfastVouchers.Add(Copy(voucher));
        }

        /// <summary>
        /// The seeded vouchers keep their spacing in days, moved so that the newest is today.
        /// </summary>
        private void MoveSeedDatesToToday()
        {
            if (_data.BreakfastVouchers.Count == 0)
            {
                return;
            }
            TimeSpan shift = DateTime.Today - _data.BreakfastVouchers.Max(v => v._valid_date.Value).Date;
            foreach (TUBreakfastVoucher voucher in _data.BreakfastVouchers)
            {
                voucher._valid_date = voucher._valid_date + shift;
                voucher._createTime = voucher._createTime + shift;
            }
        }
    }
}
