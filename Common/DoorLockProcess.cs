using System;
using Common.Event;
using Common.ShowWindow;
using Devices;
using Model.RoomModels;
using Model.ServiceConnect;

namespace Common
{
    /// <summary>
    /// Makes key cards on the door-lock system's card encoder (here its stand-in). The local
    /// setting LockerIsActived "1" turns it on; a room's lock number is its _interface_code.
    /// </summary>
    public static class DoorLockProcess
    {
        /// <summary>
        /// Asks the operator to put a blank card on the encoder, writes the card for the room
        /// (valid from CheckInTime to DueCheckOutTime; mode 0 = new guest card) and tells the
        /// result.
        /// </summary>
        public static void ShowDoorLockUI(DoorLockModel model, int mode)
        {
            string problem = CheckCard(model);
            if (problem != null)
            {
                CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = problem });
                return;
            }

            string question = string.Format("请将房卡放在发卡器上。制作 {0} 房的宾客卡（{1:yyyy-MM-dd HH:mm} 至 {2:yyyy-MM-dd HH:mm}）？",
                model.TrRoom._room_no, ValidFrom(model), model.DueCheckOutTime.Value);
            if (UMessageBox.Show(Constants.TOOLTIPTITLE, question) != true)
            {
                return;
            }

            CustomShowMessage.ShowMessage(null, new EventHandlerArgs { Message = MakeCard(model, mode) });
        }

        /// <summary>
        /// Writes the card that CheckCard has allowed; returns the message for the operator.
        /// </summary>
        private static string MakeCard(DoorLockModel model, int mode)
        {
            LockCard card = new LockCard
            {
                LockNo = model.TrRoom._interface_code.Trim(),
                RoomNo = model.TrRoom._room_no,
                ValidFrom = ValidFrom(model),
                ValidTo = model.DueCheckOutTime.Value,
                Mode = mode
            };

            return LockCardEncoder.WriteCard(card)
                ? string.Format("{0} 房的房卡制作成功", card.RoomNo)
                : string.Format("{0} 房的房卡制作失败，请重试", card.RoomNo);
        }

        /// <summary>
        /// Why no card can be made, or null when it can.
        /// </summary>
        private static string CheckCard(DoorLockModel model)
        {
            if (LocalConfigProperties.GetLocalSettingLockerIsActived() != "1")
            {
                return "门锁系统未启用";
            }

            if (model == null || model.TrRoom == null)
            {
                return "没有要制卡的房间";
            }

            if (string.IsNullOrWhiteSpace(model.TrRoom._interface_code))
            {
                return string.Format("{0} 房没有设置门锁编号，不能制卡", model.TrRoom._room_no);
            }

            if (model.DueCheckOutTime == null)
            {
                return "没有离店时间，不能制卡";
            }

            if (model.DueCheckOutTime.Value <= ValidFrom(model))
            {
                return "离店时间早于入住时间，不能制卡";
            }

            return null;
        }

        private static DateTime ValidFrom(DoorLockModel model)
        {
            return model.CheckInTime.HasValue ? model.CheckInTime.Value : DateTime.Now;
        }
    }
}
