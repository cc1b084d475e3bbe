/*
 * Exercises the customer back end twice: first through the default BusinessLayer, whose data the
 * class summary places in CustomerInfo.sdf, then through one built on XmlDal over
 * CustomerInfo.xml. The SQL half writes, reads and deletes the customers it added. The XML half
 * only reads, since the tests expect XmlDal to refuse writes. Fields and Print format results the
 * same way for either store.
 */
using System;
using System.Data;
using Chapter12.DL;
using Chapter12.OB;

/// <summary>
/// A caller of the back end, started from its output folder, where the build puts CustomerInfo.sdf
/// and CustomerInfo.xml. It removes the customers it adds, so every run finds the database as before.
/// </summary>
class Program
{
    static void Main()
    {
        BusinessLayer sql = new BusinessLayer();
        sql.AddCustomer("101", "Ann", "Lee", "123-45-6789", "1980-04-12");
        sql.AddCustomer("102", "Bob", "Diaz", "987-65-4321", "1975-11-30");
        // Only the first name changes, but the update passes every field again.
        sql.UpdateCustomer("101", "Anne", "Lee", "123-45-6789", "1980-04-12");
        Console.WriteLine("SQL customers: " + string.Join(", ", sql.GetAllCustomerNames()));
        string id = sql.GetCustomerID("Bob", "Diaz");
        Console.WriteLine("Bob Diaz is " + id + ": " + Fields(sql, id));
        sql.DeleteCustomer(id);
        Console.WriteLine("After deleting " + id + ": " + string.Join(", ", sql.GetAllCustomerNames()));
        // Customer 102 was already deleted above through id, so this leaves the table as the run
        // found it.
        sql.DeleteCustomer("101");

        BusinessLayer xml = new BusinessLayer(new XmlDal());
        Console.WriteLine("XML customers: " + string.Join(", ", xml.GetAllCustomerNames()));
        // The transactions, deposits and withdrawals printed below all belong to this first ID.
        string first = xml.GetFirstCustomerID();
        Console.WriteLine("First customer is " + first + ": " + Fields(xml, first));
        Print("Transactions", xml.GetCustomerTransactionsAll(first), "TransID", "TransDate", "TransAmount", "TransType");
        Print("Deposits", xml.GetCustomerDeposits(first), "TransID", "TransDate", "TransAmount");
        Print("Withdrawals", xml.GetCustomerWithdrawals(first), "TransID", "TransDate", "TransAmount");
    }

    static string Fields(BusinessLayer business, string id)
    {
        return string.Join(", ", business.GetCustomerFName(id), business.GetCustomerLName(id),
            business.GetCustomerSSN(id), business.GetCustomerBDay(id));
    }

    static void Print(string title, DataTable table, params string[] columns)
    {
        // Every name in columns must be a column of the returned table, or the row lookup throws.
        Console.WriteLine(title + ": " + table.Rows.Count);
        foreach (DataRow row in table.Rows)
            Console.WriteLine("  " + string.Join(" ", Array.ConvertAll(columns, column => row[column])));
    }
}
