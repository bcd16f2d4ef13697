// Stand-in for the third-party credit-stay partner (信用住: the guest stays without a deposit and
// the partner settles the bill), which the hotel service asks on the client's behalf. The real
// partner is not reachable here: this stand-in always answers "0" (the hotel has not signed up,
// the guest does not qualify).
namespace HotelServer
{
    /// <summary>
    /// The credit-stay partner as the hotel service sees it.
    /// </summary>
    public class CreditStayPartner
    {
        /// <summary>
        /// The answer to "has this hotel signed up?": "1" signed, "0" not signed.
        /// </summary>
        private readonly string _registrationAnswer = "0";

        /// <summary>
        /// The answer to "does this guest qualify?": "成功" qualifies, "1" qualifies after signing,
        /// "0" not qualified, any other text an error.
        /// </summary>
        private readonly string _qualificationAnswer = "0";

        /// <summary>
        /// Whether the hotel with that code at the partner has signed up for the credit stay.
        /// </summary>
        public string CheckRegistration(string partnerHotelCode)
        {
            return _registrationAnswer;
        }

        /// <summary>
        /// Whether the guest (by name and certificate number) qualifies for a credit stay.
        /// </summary>
        public string CheckQualification(string guestName, string certNo)
        {
            return _qualificationAnswer;
        }

        /// <summary>
        /// Registers a stay with the partner: accepted only for a signed hotel and a guest who
        /// qualifies (now or by signing up).
        /// </summary>
        public bool RegisterStay(string partnerHotelCode, string orderNo, string guestName, string certNo)
        {
            string qualification = CheckQualification(guestName, certNo);
            return CheckRegistration(partnerHotelCode) == "1" && (qualification == "成功" || qualification == "1");
        }

        /// <summary>
        /// Tells the partner that an order it booked (an online credit-stay order) has checked
        /// in: accepted for a signed hotel.
        /// </summary>
        public bool ConfirmCheckIn(string partnerHotelCode, string partnerOrderNo)
        {
            return CheckRegistration(partnerHotelCode) == "1";
        }
    }
}
