/*
 * Describes one transaction with an ID, an amount, a date kept as a string, and a type that comes
 * from the amount rather than from the value assigned.
 */
namespace Assignment10.OB
{
    public class Transaction
    {
        // Fields
        private int _transID;
        private double _transAmount;
        private string _transDate;
        private string _transType;

        // Properties
        public int TransID
        {
            get { return _transID; }
            set { _transID = value; }
        }
        public double TransAmount
        {
            get { return _transAmount; }
            set { _transAmount = value; }
        }
        public string TransDate
        {
            get { return _transDate; }
            set { _transDate = value; }
        }
        public string TransType
        {
            set 
            {
                // The assigned value is ignored and the type is read from the current amount, so
                // set TransAmount first: 50.0 gives "Deposit", while 0 or -20.0 gives
                // "Withdrawal".
                if (_transAmount > 0)
                    _transType = "Deposit";
                else
                    _transType = "Withdrawal";
            }
            
            get {return _transType;}
        }

        public Transaction() { }
    }
}
