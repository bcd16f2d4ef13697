using System;
using System.Collections.Generic;
using System.Text;
using Devices;
using PrintDocument.PrintModel;

namespace PrintDocument
{
    /// <summary>
    /// Prints the check-in slips: builds the slip's text from the model and sends it to the
    /// slip printer (here its stand-in).
    /// </summary>
    public static class CommonPrint
    {
        /// <summary>
        /// Prints a slip. billType: "RZD" (a room's registration slip) or "TEAMRZD" (the team's).
        /// orderNos: the order numbers the slip is for, used where the model names no OrderNo. preview: true only builds the text,
        /// nothing is printed. mode: "1" for an order taken through a third party (its room
        /// price was agreed there and is not printed), "0" otherwise.
        /// </summary>
        public static void Print(string billType, List<string> orderNos, bool preview, CheckInPrintModel model, string mode)
        {
            string text = BuildText(billType, orderNos, model, mode);
            if (!preview)
            {
                SlipPrinter.Print(billType + "_" + (string.IsNullOrEmpty(model.OrderNo) ? orderNos[0] : model.OrderNo), text);
            }
        }

        /// <summary>
        /// The slip's text.
        /// </summary>
        private static string BuildText(string billType, List<string> orderNos, CheckInPrintModel model, string mode)
        {
            bool team = billType == "TEAMRZD";
            StringBuilder text = new StringBuilder();
            text.AppendLine(model.HotelName ?? "");
            text.AppendLine(string.IsNullOrEmpty(model.InvoiceName) ? (team ? "团队入住登记单" : "入住登记单") : model.InvoiceName);
            Line(text, "单号", model.InvoiceNo);
            Line(text, "订单号", string.IsNullOrEmpty(model.OrderNo) ? string.Join(",", orderNos.ToArray()) : model.OrderNo);
            Line(text, "打印时间", model.PrintTime);
            text.AppendLine("--------------------------------");

            if (team)
            {
                Line(text, "团队名称", model.TeamName);
                Line(text, "付款方式", model.PublicPay);
                Line(text, "联系电话", model.ClientTel);
                if (model.RoomInfoList != null)
                {
                    text.AppendLine("房型\t房号\t间数");
                    foreach (BillInfo info in model.RoomInfoList)
                    {
                        text.AppendLine(string.Format("{0}\t{1}\t{2}", info.RoomType, info.RoomNo, info.Count));
                    }
                }
            }
            else
            {
                Line(text, "客人姓名", model.ClientName);
                Line(text, "证件号码", model.IdNo);
                Line(text, "联系电话", model.ClientTel);
                Line(text, "地址", model.Address);
                Line(text, "客源", model.Customer);
                Line(text, "单位", model.Company);
                Line(text, "中介", model.Mediation);
                Line(text, "会员卡号", model.CardID);
                Line(text, "会员类型", model.CardType);
                Line(text, "可用积分", model.AvailablePoints);
                Line(text, "房号", model.RoomNo);
                Line(text, "房型", model.RoomType);
                Line(text, "入住标准", model.InStandard);
                Line(text, "房价", mode == "1" ? "（已在渠道支付）" : model.Price);
            }

            Line(text, "抵店时间", model.Arrival);
            Line(text, "离店时间", model.Departure);
            Line(text, "备注", model.Remark);
            Line(text, "收银员", model.Cashier);

            if (model.ServiceGuides != null && model.ServiceGuides.Count > 0)
            {
                text.AppendLine("--------------------------------");
                foreach (string guide in model.ServiceGuides)
                {
                    if (!string.IsNullOrEmpty(guide))
                    {
                        text.AppendLine(guide);
                    }
                }
            }

            text.AppendLine("--------------------------------");
            text.AppendLine("宾客签名：");
            return text.ToString();
        }

        private static void Line(StringBuilder text, string label, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                text.AppendLine(label + "：" + value);
            }
        }
    }
}
