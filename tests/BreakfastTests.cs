/*
 * Tests breakfast vouchers in two parts: exporting a voucher list to an .xls sheet through the
 * NPOI helper, and searching and saving vouchers against the in-memory stub server. The export
 * test reads the written file back with NPOI. The search tests fill a HotelData table, wrap it in
 * a server and expect room, date-range and state filtering, paging, and saves to be visible to the
 * next search on the same server instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HotelServer;
using Common.Utils;
using Model.UserModels;
using Model.UserService;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests
{
    public class BreakfastTests
    {
        /// <summary>
        /// Only room, day, state and count vary; the standard name is fixed, and the creation time
        /// is set ten hours before the day.
        /// </summary>
        private static TUBreakfastVoucher Voucher(string room, DateTime day, string state, int num)
        {
            return new TUBreakfastVoucher { _roomNo = room, _valid_date = day, _state = state, _num = num, _standardName = "含双早", _createTime = day.AddHours(-10) };
        }

        [Fact]
        public void ExportWritesHeaderFromColumnsAndOneRowPerVoucher()
        {
            // the columns of BreakfastManagementVM.CreateDic
            Dictionary<string, string> columns = new Dictionary<string, string>
            {
                { "_valid_date", "有效日期" }, { "_roomNo", "房号" }, { "_standardName", "入住标准" }, { "_num", "数量" },
                { "_createTime", "发放时间" }, { "_remark", "备注" }, { "_state", "类型" }
            };
            // A fresh GUID name in the temp folder keeps runs from reading each other's files.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            ExportToExcelByNPOI<TUBreakfastVoucher, List<TUBreakfastVoucher>> helper = new ExportToExcelByNPOI<TUBreakfastVoucher, List<TUBreakfastVoucher>>();
            helper.SavePath = path;
            helper.dataToExport = new List<TUBreakfastVoucher> { Voucher("101", DateTime.Today, "发放", 2), Voucher("202", DateTime.Today, "回收", 1) };
            helper.customExportData = columns;
            // The callback returns each value unchanged, so the cells hold the raw member values.
            helper.GenerateExcel((name, value) => value);

            using (FileStream stream = File.OpenRead(path))
            {
                ISheet sheet = new HSSFWorkbook(stream).GetSheetAt(0);
                // Row 0 is the header, expected in the dictionary's insertion order, not in the
                // order of the type's members.
                Assert.Equal(columns.Values, sheet.GetRow(0).Cells.Select(c => c.StringCellValue));
                // LastRowNum is zero-based, so 2 means the header plus two voucher rows.
                Assert.Equal(2, sheet.LastRowNum);
                // Cell 1 is _roomNo and cell 6 is _state, following the positions of those keys in
                // columns; row 2 is the second voucher.
                Assert.Equal("202", sheet.GetRow(2).GetCell(1).StringCellValue);
                Assert.Equal("回收", sheet.GetRow(2).GetCell(6).StringCellValue);
            }
            File.Delete(path);
        }

        [Fact]
        public void SearchFiltersByRoomBoundsAndStateAndPages()
        {
            DateTime today = DateTime.Today;
            HotelData data = new HotelData();
            // Two room-101 vouchers fall in the window, one room-101 voucher is eight days old,
            // and the room-102 voucher has the other state.
            data.BreakfastVouchers.AddRange(new[]
            {
                Voucher("101", today, "发放", 2), Voucher("101", today.AddDays(-1), "发放", 2),
                Voucher("101", today.AddDays(-8), "发放", 1), Voucher("102", today, "回收", 1)
            });
            HotelServer.HotelServer server = new HotelServer.HotelServer(data);

            // _valid_date1 is the lower bound (midnight yesterday), _valid_date the upper bound
            // (23:59:59 today), and the room is padded with spaces, yet the test expects it to
            // match "101".
            TUBreakfastVoucher filter = new TUBreakfastVoucher { _roomNo = " 101 ", _valid_date1 = today.AddDays(-1), _valid_date = today.AddDays(1).AddSeconds(-1), _state = "发放" };
            DataPage<TUBreakfastVoucher> page = server.SearchBreakfastVoucherPage(filter, new PageUtil { _pageIndex = 1, _pagesize = 1 });
            // Total counts every match (today and yesterday), not just the one row on the page.
            Assert.Equal(2, page.Total);
            // With one row per page, page 1 holds today's voucher, so the expected order is newest
            // day first.
            Assert.Equal(today, page.List.Single()._valid_date);

            page = server.SearchBreakfastVoucherPage(filter, new PageUtil { _pageIndex = 2, _pagesize = 1 });
            Assert.Equal(today.AddDays(-1), page.List.Single()._valid_date);

            // open bounds and no room: everything
            page = server.SearchBreakfastVoucherPage(new TUBreakfastVoucher { _roomNo = "" }, new PageUtil { _pageIndex = 1, _pagesize = 20 });
            // An empty room and unset bounds add no conditions, so all four vouchers come back.
            Assert.Equal(4, page.List.Count);
        }

        [Fact]
        public void SavedVoucherIsFoundByTheNextSearch()
        {
            HotelServer.HotelServer server = new HotelServer.HotelServer(new HotelData());
            // The search below runs on the same server, so the voucher must go into its in-memory
            // table.
            server.SaveUBreakfastVoucher(Voucher("201", DateTime.Today, "回收", 1));
            DataPage<TUBreakfastVoucher> page = server.SearchBreakfastVoucherPage(new TUBreakfastVoucher { _roomNo = "201", _state = "回收" }, new PageUtil { _pageIndex = 1, _pagesize = 20 });
            Assert.Equal(1, page.List.Single()._num);
        }
    }
}
