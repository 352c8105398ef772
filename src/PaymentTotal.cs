/*
 * Pairs a payment type label with a decimal amount in a small mutable holder. The parameterless
 * constructor starts with an empty type and a zero amount, the other constructor sets both, and
 * both properties read and replace their fields directly without any checks.
 */
namespace TourClient
{
    public class PaymentTotal
    {

        string _type;

        decimal _amount;

        public PaymentTotal()
        {

            _type = "";
            _amount = 0;

        }

        public PaymentTotal(string PaymentType, decimal Amount)
        {

            _type = PaymentType;
            _amount = Amount;

        }


        public string PaymentType
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }


        }

        public decimal Amount
        {

            get
            {
                return _amount;
            }
            set
            {
                _amount = value;
            }


        }




    }
}
