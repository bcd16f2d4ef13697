// Stand-in for the remote hotel service: deposits taken at check-in.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Model.UserService;

namespace HotelServer
{
    public partial class HotelData
    {
        public List<TUDeposit> Deposits = new List<TUDeposit>();
    }

    public partial class HotelServer
    {
        /// <summary>
        /// Stores a copy of the deposit with a new id and the time it was taken. Refused without
        /// an order number or relation code, without a positive amount or without a payment way.
        /// </summary>
        public string SaveUDeposit(TUDeposit deposit)
        {
            if (deposit == null || (string.IsNullOrEmpty(deposit._order_no) && string.IsNullOrEmpty(deposit._rela_code)))
            {
                return "押金没有对应的订单";
            }
            if (deposit._money == null || deposit._money <= 0)
            {
                return "押金金额必须大于0";
            }
            if (string.IsNullOrEmpty(deposit._pay_way))
            {
                return "请选择付款方式";
            }
            lock (_data)
            {
                TUDeposit row = Copy(deposit);
                row._id = _data.Deposits.Count == 0 ? 1 : _data.Deposits.Max(d => d._id.GetValueOrDefault()) + 1;
                row._create_time = DateTime.Now;
                _data.Deposits.Add(row);
            }
            return Success;
        }

        public ObservableCollection<TUDeposit> SearchUDeposit(TUDeposit filter)
        {
            return new ObservableCollection<TUDeposit>(Query(_data.Deposits, filter).OrderBy(d => d._id));
        }
    }
}
