using System.Collections.ObjectModel;

namespace Model.HotelService
{
    /// <summary>
    /// Settlement (charge) types, picked for a company-paid team.
    /// </summary>
    public partial interface IHotelService
    {
        /// <summary>Settlement types by example (every set member by equality).</summary>
        ObservableCollection<THSettlement> SearchHSettlement(THSettlement filter);
    }
}
