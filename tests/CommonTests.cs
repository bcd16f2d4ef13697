/*
 * Tests small helpers used across the program, one fact each: pinyin initials, reading a guest
 * record from the police share folder, cache entry lifetime, copying between two room contracts,
 * one slip file per printed order, and PropertyChanged on an order only for a real change. The
 * police and printing tests work on files, and the cache test uses the shared static CacheHelper
 * under the ZJLX key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Common;
using Common.Utils;
using Devices;
using Model.Common;
using PrintDocument;
using PrintDocument.PrintModel;
using Xunit;

namespace Tests
{
    public class CommonTests
    {
        [Fact]
        public void GetPingyinGivesTheInitialsOfAChineseName()
        {
            GetPingyin pinyin = new GetPingyin();

            // With false, the expected result is the uppercase initial of each character.
            Assert.Equal("ZS", pinyin.Convert("张三", false));
            // second-level GB2312 characters (琪, 鑫) come from the table
            Assert.Equal("WQ", pinyin.Convert("王琪", false));
            Assert.Equal("LX", pinyin.Convert("李鑫", false));
            // Null and empty input both give an empty string rather than an exception.
            Assert.Equal("", pinyin.Convert(null, false));
            Assert.Equal("", pinyin.Convert("", false));
        }

        [Fact]
        public void PoliceShareGivesTheRoomsRecordOrEmpty()
        {
            string folder = Path.Combine(Path.GetTempPath(), "police-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string record = "张三,1,汉,110101199001011234,1990-01-01,北京市东城区,110101";
                // The record sits between blank lines and is written as UTF-8 without a byte order
                // mark.
                File.WriteAllText(Path.Combine(folder, "101.txt"), "\r\n" + record + "\r\n", new UTF8Encoding(false));

                // Only the record line is expected back, without the surrounding line breaks.
                Assert.Equal(record, ReadPoliceFileShare.GetGuestByRoomId(folder, "101"));
                // A room with no file gives an empty string.
                Assert.Equal("", ReadPoliceFileShare.GetGuestByRoomId(folder, "102"));
                // A folder that does not exist also gives an empty string instead of throwing.
                Assert.Equal("", ReadPoliceFileShare.GetGuestByRoomId(Path.Combine(folder, "missing"), "101"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CacheKeepsAnEntryForItsMinutesOnly()
        {
            List<string> types = new List<string> { "身份证" };

            // The entry is added with a lifetime of 480 minutes.
            CacheHelper.Add(casheEnum.ZJLX, types, 480);
            Assert.True(CacheHelper.IsContains(casheEnum.ZJLX));
            // Same checks identity: the cache hands back the stored list itself, not a copy.
            Assert.Same(types, CacheHelper.Get<List<string>>(casheEnum.ZJLX));

            // an entry without lifetime is gone at once, so the window reads the server again
            CacheHelper.Add(casheEnum.ZJLX, types, 0);
            Assert.False(CacheHelper.IsContains(casheEnum.ZJLX));
            Assert.Null(CacheHelper.Get<List<string>>(casheEnum.ZJLX));
        }

        [Fact]
        public void ConversionCopiesSameNamedMembersBetweenTheTwoRoomContracts()
        {
            Model.RoomService.TRRoom room = new Model.RoomService.TRRoom
            {
                _id = 7, _room_code = "R101", _room_no = "101", _room_type_code = "SR", _building = "B1", _room_state_code = "VC"
            };

            // Members are matched by name between the two contract types; only four of the six set
            // members are checked.
            Model.UserService.TRRoom copy = EquivelantStructureConversion<Model.RoomService.TRRoom, Model.UserService.TRRoom>.Convert(room);

            Assert.Equal(7, copy._id);
            Assert.Equal("R101", copy._room_code);
            Assert.Equal("101", copy._room_no);
            Assert.Equal("SR", copy._room_type_code);
        }

        [Fact]
        public void EachRoomsSlipNamesItsOwnOrder()
        {
            // the check-in window hands the relation's first order for every room
            List<string> firstOrder = new List<string> { "O-FIRST" };
            // GUID order numbers keep slips left in the shared folder by earlier runs from
            // matching the file pattern, which Assert.Single depends on.
            string[] orders = { "O-" + Guid.NewGuid().ToString("N"), "O-" + Guid.NewGuid().ToString("N") };
            // Both calls pass the same list, so each slip must take its order number from the
            // print model.
            CommonPrint.Print("RZD", firstOrder, false, new CheckInPrintModel { OrderNo = orders[0], RoomNo = "301" }, "0");
            CommonPrint.Print("RZD", firstOrder, false, new CheckInPrintModel { OrderNo = orders[1], RoomNo = "302" }, "0");

            foreach (string order in orders)
            {
                // Slip files are expected to be named RZD_, the order number, and a suffix, with a
                // .txt extension.
                string[] files = Directory.GetFiles(SlipPrinter.Folder, "RZD_" + order + "_*.txt");
                Assert.Single(files);
                string text = File.ReadAllText(files[0]);
                Assert.Contains("订单号：" + order, text);
                // The list's order number must appear on neither slip.
                Assert.DoesNotContain("O-FIRST", text);
            }
        }

        [Fact]
        public void AnOrderSetToAnEqualValueRaisesNoChange()
        {
            // the check-in window's days/departure latch waits for no event when the days stay equal
            Model.UserService.TUOrder order = new Model.UserService.TUOrder { _days = 1 };
            List<string> raised = new List<string>();
            order.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            // Setting the value it already holds must raise nothing.
            order._days = 1;
            Assert.Empty(raised);
            // A different value raises one event, named after the member.
            order._days = 2;
            Assert.Equal(new[] { "_days" }, raised);
        }
    }
}
