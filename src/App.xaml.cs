using System;
using System.IO;
using System.Windows;
using Model.ServiceConnect;

namespace CheckIn
{
    public partial class App : Application
    {
        /// <summary>
        /// Starts the hotel server replacement from its data file, points the service clients at
        /// it, signs in its first operator (sign-in stand-in) and opens the main window.
        /// </summary>
        private void App_Startup(object sender, StartupEventArgs e)
        {
            HotelServer.HotelServer server = HotelServer.HotelServer.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HotelData.xml"));
            UserConnect.Service = server;
            RoomConnect.Service = server;
            HotelConnect.Service = server;
            SerialNoConnect.Service = server;
            Model.WareHouseConnect.Service = server;
            Common.User.SignIn(server.Data.Users[0], server.Data.Hotel);
            MainWindow window = new MainWindow();
            window.Show();
        }
    }
}
