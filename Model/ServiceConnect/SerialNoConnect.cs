using Model.SerialNoService;

namespace Model.ServiceConnect
{
    /// <summary>
    /// Client of the serial-number service: each call goes to Service, which the start sets.
    /// </summary>
    public static partial class SerialNoConnect
    {
        public static ISerialNoService Service { get; set; }

        public static string GetBillNo(string billKind)
        {
            return Service.GetBillNo(billKind);
        }
    }
}
