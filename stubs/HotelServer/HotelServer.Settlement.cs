// Stand-in for the remote hotel service: settlement (charge) types.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Model.HotelService;

namespace HotelServer
{
    public partial class HotelData
    {
        public List<THSettlement> Settlements = new List<THSettlement>();
    }

    public partial class HotelServer : IHotelService
    {
        public ObservableCollection<THSettlement> SearchHSettlement(THSettlement filter)
        {
            return new ObservableCollection<THSettlement>(Query(_data.Settlements, filter));
        }
    }
}
