/*
 * Runs the read jobs and the refused writes against the XML store in the output folder. The
 * constructor makes the output folder the working folder only while XmlDal is built, then restores
 * it. The relative file name therefore resolves there, while other tests keep the folder they had.
 * Nothing here writes, so the shared file needs no copy or cleanup.
 */
using System;
using System.Data;
using System.Linq;
using Chapter12.DL;
using Chapter12.OB;
using Xunit;

/// <summary>
/// The jobs over new BusinessLayer(new XmlDal()), on the shipped CustomerInfo.xml that the build
/// copies to the output folder, made the working folder while XmlDal is built.
/// </summary>
public class XmlStoreTests
{
    private readonly BusinessLayer _business;

    public XmlStoreTests()
    {
        string before = Environment.CurrentDirectory;
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        _business = new BusinessLayer(new XmlDal());
        Environment.CurrentDirectory = before;
    }

    [Fact]
    public void ListsEveryCustomersFullName()
    {
        // Compared unsorted, because the expected order is the file's own order.
        Assert.Equal(new[] { "Ann Lee", "Bob Diaz" }, _business.GetAllCustomerNames());
    }

    [Fact]
    public void FindsTheFirstIDAndAnIDByName()
    {
        Assert.Equal("1", _business.GetFirstCustomerID());
        Assert.Equal("2", _business.GetCustomerID("Bob", "Diaz"));
        Assert.Null(_business.GetCustomerID("Bob", "Lee"));
    }

    [Fact]
    public void ReadsACustomersFields()
    {
        Assert.Equal(new[] { "Bob", "Diaz", "987-65-4321", "1975-11-30" }, new[] {
            _business.GetCustomerFName("2"), _business.GetCustomerLName("2"),
            _business.GetCustomerSSN("2"), _business.GetCustomerBDay("2") });
    }

    [Fact]
    public void RefusesEveryWrite()
    {
        // Assert.Throws requires exactly NotSupportedException, not a subtype.
        Assert.Throws<NotSupportedException>(() => _business.AddCustomer("3", "Cy", "Ng", "555-12-3456", "2001-02-03"));
        Assert.Throws<NotSupportedException>(() => _business.UpdateCustomer("1", "Anne", "Lee", "123-45-6789", "1980-04-12"));
        Assert.Throws<NotSupportedException>(() => _business.DeleteCustomer("1"));
    }

    [Fact]
    public void ReadsACustomersTransactionsDepositsAndWithdrawalsEachOfItsOwnType()
    {
        DataTable all = _business.GetCustomerTransactionsAll("1");
        DataTable deposits = _business.GetCustomerDeposits("1");
        DataTable withdrawals = _business.GetCustomerWithdrawals("1");

        // Here TransID comes back as a string, unlike the integer IDs the SQL store returns.
        Assert.Equal(new[] { "1", "2", "3" }, all.Rows.Cast<DataRow>().Select(row => (string)row["TransID"]));
        Assert.Equal(new[] { "1", "3" }, deposits.Rows.Cast<DataRow>().Select(row => (string)row["TransID"]));
        // The amount is also a string, kept as written rather than parsed as a number.
        Assert.Equal("-120.5", (string)Assert.Single(withdrawals.Rows.Cast<DataRow>())["TransAmount"]);
    }
}
