using System;
using System.IO;
using Devices;
using Model.ServiceConnect;
using Model.UserService;

namespace Common.InterfaceFile.ID
{
    /// <summary>
    /// The ID-card reader as the check-in screens see it. The local setting IdReaderType names
    /// the reader's library file beside the program ("" = no reader); the library is reached
    /// through the Devices reader (here its stand-in).
    /// </summary>
    public static class IdInterface
    {
        /// <summary>
        /// True when a reader is set and its library file is beside the program.
        /// </summary>
        public static bool FileExists()
        {
            string library = LocalConfigProperties.GetLocalSettingIdReaderType();
            if (string.IsNullOrEmpty(library))
            {
                return false;
            }

            return File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, library));
        }

        /// <summary>
        /// Reads the card on the reader; the callers check FileExists first. Never null: a guest with _cert_no null means no card
        /// (message tells why). With a card: _name, _cert_no, _cert_type "0" (resident ID),
        /// _sex (0 = female, 1 = male), _birthday, _nationality, _address and _photo.
        /// </summary>
        public static TUGuest ReadCard(ref string message)
        {
            TUGuest guest = new TUGuest();
            IdCard card = IdCardReader.Read();
            if (card == null)
            {
                message = "未读到身份证";
                return guest;
            }

            guest._name = card.Name;
            guest._cert_no = card.IdNo;
            guest._cert_type = "0";
            guest._sex = card.Sex == Constants.XBV ? 0 : 1;
            guest._birthday = card.Birthday;
            guest._nationality = card.Nation;
            guest._address = card.Address;
            guest._photo = card.Photo;
            message = Constants.SUCCESS;
            return guest;
        }
    }
}
