/*
 * Declares the customer store contract that SQLDAL and XmlDal both implement. It covers adding,
 * updating and deleting a customer by a string ID, reading single customer fields, finding the
 * first or a named customer's ID, listing full names, and fetching transactions as DataTables.
 */
namespace Chapter12.DL
{
    public interface IDal
    {
        void AddCustomer(string cID, string cFName, string cLName, string cSSN, string cBDay);
        void UpdateCustomer(string cID, string cFName, string cLName, string cSSN, string cBDay);
        void DeleteCustomer(string cID);
        System.Data.DataTable GetCustomerTransactionsAll(string cID);
        System.Data.DataTable GetCustomerWithdrawals(string cID);
        System.Data.DataTable GetCustomerDeposits(string cID);
        System.Collections.Generic.List<string> GetAllCustomerNames();
        string GetFirstCustomerID();
        string GetOneCustID(string FName, string LName);
        string GetCustomerFirstName(string cID);
        string GetCustomerLastName(string cID);
        string GetCustomerSSN(string cID);
        string GetCustomerBDay(string cID);
    }
}
