using System.Collections.Generic;

namespace PrintDocument.PrintModel
{
    /// <summary>
    /// What a check-in slip (RZD for a room, TEAMRZD for a team) shows.
    /// </summary>
    public class CheckInPrintModel
    {
        public string InvoiceName { get; set; }
        public string HotelName { get; set; }
        public string PrintTime { get; set; }
        public string InvoiceNo { get; set; }
        /// <summary>image of the A4 slip's opening notice (path or pack URI)</summary>
        public string SoftOpeningSourceA4 { get; set; }
        /// <summary>hotel logo for the A4 slip (path)</summary>
        public string LogoSourceA4 { get; set; }
        /// <summary>hotel logo for the 76 mm slip (path)</summary>
        public string LogoSource76 { get; set; }
        /// <summary>hotel QR code for the 76 mm slip (path)</summary>
        public string QRSource76 { get; set; }
        public string Address { get; set; }
        public string Company { get; set; }
        public string Mediation { get; set; }
        public string Customer { get; set; }
        public string CardID { get; set; }
        public string CardType { get; set; }
        public string AvailablePoints { get; set; }
        public string ClientName { get; set; }
        public string ClientTel { get; set; }
        public string IdNo { get; set; }
        public string InStandard { get; set; }
        public string OrderNo { get; set; }
        public string Price { get; set; }
        public string RoomNo { get; set; }
        public string RoomType { get; set; }
        public string Cashier { get; set; }
        public string Arrival { get; set; }
        public string Departure { get; set; }
        public string Remark { get; set; }
        public string TeamName { get; set; }
        public string PublicPay { get; set; }
        /// <summary>the guest notice lines</summary>
        public List<string> ServiceGuides { get; set; }
        /// <summary>team slip: one line per room type</summary>
        public List<BillInfo> RoomInfoList { get; set; }
    }
}
