using System;
using System.IO;

namespace Common
{
    /// <summary>
    /// Small helpers for the printed slips.
    /// </summary>
    public static class CommonFun
    {
        /// <summary>
        /// Path of the hotel's logo for the slips: Image\HotelLogo.png beside the program,
        /// "" when there is none.
        /// </summary>
        public static string GetHotelLogo()
        {
            return ImageBesideProgram("HotelLogo.png");
        }

        /// <summary>
        /// Path of the hotel's QR code for the slips: Image\HotelQR.png beside the program,
        /// "" when there is none.
        /// </summary>
        public static string GetHotelQR()
        {
            return ImageBesideProgram("HotelQR.png");
        }

        private static string ImageBesideProgram(string fileName)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Image", fileName);
            return File.Exists(path) ? path : "";
        }
    }
}
