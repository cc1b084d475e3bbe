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
            return _dal.GetCustomerTransactionsAll(cID);
        }

        public DataTable GetCustomerDeposits(string cID)
        { 
            // Deposits come from the data layer's own query, not from filtering the full
            // transaction list here.
            return _dal.GetCustomerDeposits(cID);
        }

        public DataTable GetCustomerWithdrawals(string cID)
        {
            return _dal.GetCustomerWithdrawals(cID);
        }

        public List<string> GetAllCustomerNames()
        { // Calls the GetAllCustomerNames function from the DataLayer
            // that will return a list containing all full names of customers
            return _dal.GetAllCustomerNames(); // return the list
        }
        public string GetCustomerFName(string cID)
        {
            return _dal.GetCustomerFirstName(cID); // return the First Name
        }
        public string GetCustomerLName(string cID)
        {
            return _dal.GetCustomerLastName(cID); // return the Last Name
        }
        public string GetCustomerSSN(string cID)
        {
            return _dal.GetCustomerSSN(cID); // return the SSN
        }
        public string GetCustomerBDay(string cID)
        {
            return _dal.GetCustomerBDay(cID); // return the birth date
        }

        public string GetFirstCustomerID()
        {            
            return _dal.GetFirstCustomerID();
        }
        public string GetCustomerID(string FName, string LName)
        {
            // Lookup is by first and last name; which ID comes back when two customers share both
            // names is up to the data layer.
            return _dal.GetOneCustID(FName, LName);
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
