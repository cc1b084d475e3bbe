using System.Collections.Generic;
using System.Data;
using System.Linq;
using Chapter12.DL;

namespace Chapter12.OB
{
    /// <summary>
    /// Thin pass-through over an IDal: every method forwards to the data layer and returns its
    /// result unchanged, adding no checks of its own.
    /// </summary>
    public class BusinessLayer
    {
        private IDal _dal;

        /// <summary>
        /// Default construction binds to SQLDAL; use the other constructor to supply a different
        /// IDal.
        /// </summary>
        public BusinessLayer()
        { // this class instantiates the data layer (if IDal interface is used) 
            // only if the user doesn't do so.
            _dal = new SQLDAL();
        }

        public BusinessLayer(IDal dal)
        { // this class uses the data layer passed in (if IDal interface is used)
            // The given IDal is stored as is, with no null check, so a null here fails on the
            // first call.
            _dal = dal;
        }

        public DataTable GetCustomerTransactionsAll(string cID)
        { // Calls the GetCustomerTransactionsAll function from the DataLayer
            // which will return a DataTable that contains all the transactions of the Customer with customer ID cID
            DataTable dt = new DataTable();
            // The empty table created above is replaced by the data layer's result, so a null from
            // the data layer is returned as null.
            dt = _dal.GetCustomerTransactionsAll(cID);
            return dt; // Return the list
        }

        public DataTable GetCustomerDeposits(string cID)
        { 
            DataTable dt = new DataTable();
            // Deposits come from the data layer's own query, not from filtering the full
            // transaction list here.
            dt = _dal.GetCustomerDeposits(cID);
            return dt; // Return the list
        }

        public DataTable GetCustomerWithdrawals(string cID)
        {
            DataTable dt = new DataTable();
            dt = _dal.GetCustomerWithdrawals(cID);
            return dt; // Return the list
        }

        public List<string> GetAllCustomerNames()
        { // Calls the GetAllCustomerNames function from the DataLayer
            // that will return a list containing all full names of customers
            List<string> lFullNames = new List<string>();
            // As with the tables, the list created above is discarded and the data layer's list is
            // returned.
            lFullNames = _dal.GetAllCustomerNames();
            return lFullNames; // return the list
        }
        public string GetCustomerFName(string cID)
        {
            string FName = _dal.GetCustomerFirstName(cID);
            return FName; // return the First Name
        }
        public string GetCustomerLName(string cID)
        {
            string LName = _dal.GetCustomerLastName(cID);
            return LName; // return the Last Name
        }
        public string GetCustomerSSN(string cID)
        {
            string s = _dal.GetCustomerSSN(cID);
            return s; // return the SSN
        }
        public string GetCustomerBDay(string cID)
        {
            string birthday = _dal.GetCustomerBDay(cID);
            return birthday; // return the birth date
        }

        public string GetFirstCustomerID()
        {            
            string cID = _dal.GetFirstCustomerID();
            return cID;
        }
        public string GetCustomerID(string FName, string LName)
        {
            // Lookup is by first and last name; which ID comes back when two customers share both
            // names is up to the data layer.
            string cID = _dal.GetOneCustID(FName, LName);
            return cID;
        }
        public void AddCustomer(string cID, string cFName, string cLName, string cSSN, string cBDate)
        {
            _dal.AddCustomer(cID, cFName, cLName, cSSN, cBDate);
        }
        public void DeleteCustomer(string cID)
        {
            _dal.DeleteCustomer(cID);
        }
        public void UpdateCustomer(string cID, string cFName, string cLName, string cSSN, string cBDate)
        {
            _dal.UpdateCustomer(cID, cFName, cLName, cSSN, cBDate);
        }
    }
}
