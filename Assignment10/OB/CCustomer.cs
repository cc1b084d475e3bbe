/*
 * Holds a customer's numeric ID plus deposit, withdrawal and full transaction lists on top of what
 * Person provides, exposing each field through plain get/set properties with no checks.
 */
using System.Collections.Generic;

namespace Assignment10.OB
{
    public class CCustomer : Person
    { // Customer class (using inheritance) 
        // Fields
        private int _ID;
        // Declare reference variables of List type but don't instantiate
        private List<Transaction> _depositList;
        private List<Transaction> _withdrawalList;
        private List<Transaction> _transactionList;

        // Properties
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public List<Transaction> DepositList
        {
            get { return _depositList; }
            set { _depositList = value; }
        }
        public List<Transaction> WithdrawalList
        {
            get { return _withdrawalList; }
            set { _withdrawalList = value; }
        }
        public List<Transaction> TransactionList
        {
            get { return _transactionList; }
            set { _transactionList = value; }
        }


        /// <summary>
        /// No list is created here, so DepositList, WithdrawalList and TransactionList stay null
        /// until a caller assigns them, and adding to one before that throws a
        /// NullReferenceException.
        /// </summary>
        public CCustomer() { }
    }
}
