/*
 * Runs the customer jobs against a private copy of the SQLite file behind the default
 * BusinessLayer. xUnit builds a new instance for each test. The constructor copies the file,
 * points DataDirectory at the copy and adds customers 1 and 2, and Dispose clears DataDirectory
 * and deletes the folder. Tests read back through BusinessLayer, while Connect opens the same copy
 * directly so that AddTransactions can seed rows and the LINQ to SQL test can query them.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.IO;
using System.Linq;
using Chapter12.DL;
using Chapter12.OB;
using Mono.Data.Sqlite;
using Xunit;

// The SQL and XML tests change process-wide state (DataDirectory, the working folder).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Jobs 1-10 over new BusinessLayer(): each test gets a copy of the CustomerInfo.sdf that the build
/// made from the shipped CustomerInfo.sql, in a folder of its own that DataDirectory points at.
/// </summary>
public class SqlStoreTests : IDisposable
{
    /// <summary>
    /// Maps only CustID and the two name columns of CUSTOMER for LINQ to SQL. Each field name must
    /// match its column, since no Name is given.
    /// </summary>
    [Table(Name = "CUSTOMER")]
    public class CustomerRow
    {
        [Column(IsPrimaryKey = true)] public int CustID;
        [Column] public string CustFName;
        [Column] public string CustLName;
    }

    private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private readonly BusinessLayer _business;

    public SqlStoreTests()
    {
        Directory.CreateDirectory(_folder);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CustomerInfo.sdf"), Path.Combine(_folder, "CustomerInfo.sdf"));
        // Set before any BusinessLayer call, so the jobs reach this copy and never the file in the
        // output folder.
        AppDomain.CurrentDomain.SetData("DataDirectory", _folder);
        _business = new BusinessLayer();
        _business.AddCustomer("1", "Ann", "Lee", "123-45-6789", "1980-04-12");
        _business.AddCustomer("2", "Bob", "Diaz", "987-65-4321", "1975-11-30");
    }

    public void Dispose()
    {
        AppDomain.CurrentDomain.SetData("DataDirectory", null);
        Directory.Delete(_folder, true);
    }

    private SqliteConnection Connect()
    {
        return new SqliteConnection("Data Source=" + Path.Combine(_folder, "CustomerInfo.sdf"));
    }

    /// <summary>No job adds transactions, so they are put in by hand.</summary>
    private void AddTransactions()
    {
        using (SqliteConnection conn = Connect())
        {
            conn.Open();
            // Customer 1 gets IDs 1 to 3, two deposits and one withdrawal, and customer 2 gets ID
            // 4. The values are positional, so they must follow the TRANSACTIONS column order: ID,
            // customer, amount, date, type.
            foreach (object[] row in new[] {
                new object[] { 1, 1, 500.0, "Deposit" }, new object[] { 2, 1, -120.5, "Withdrawal" },
                new object[] { 3, 1, 75.0, "Deposit" }, new object[] { 4, 2, -40.0, "Withdrawal" } })
            {
                using (SqliteCommand cmd = new SqliteCommand("INSERT INTO TRANSACTIONS VALUES (@id, @cust, @amount, '2026-01-05', @type)", conn))
                {
                    cmd.Parameters.AddWithValue("@id", row[0]);
                    cmd.Parameters.AddWithValue("@cust", row[1]);
                    cmd.Parameters.AddWithValue("@amount", row[2]);
                    cmd.Parameters.AddWithValue("@type", row[3]);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }

    private static long[] TransIDs(DataTable table)
    {
        // Convert.ToInt64 accepts whatever integer type the provider returns, and sorting removes
        // any dependence on row order.
        return table.Rows.Cast<DataRow>().Select(row => Convert.ToInt64(row["TransID"])).OrderBy(id => id).ToArray();
    }

    [Fact]
    public void ListsEveryCustomersFullName()
    {
        // Sorted because the order in which the query returns rows is not fixed.
        Assert.Equal(new[] { "Ann Lee", "Bob Diaz" }, _business.GetAllCustomerNames().OrderBy(name => name));
    }

    [Fact]
    public void FindsTheFirstIDAndAnIDByName()
    {
        Assert.Contains(_business.GetFirstCustomerID(), new[] { "1", "2" });
        Assert.Equal("2", _business.GetCustomerID("Bob", "Diaz"));
        Assert.Null(_business.GetCustomerID("Bob", "Lee"));
        _business.DeleteCustomer("1");
        _business.DeleteCustomer("2");
        // Null once both are deleted, so the copied file starts with no customers of its own.
        Assert.Null(_business.GetFirstCustomerID());
    }

    [Fact]
    public void ReadsACustomersFields()
    {
        Assert.Equal("Bob", _business.GetCustomerFName("2"));
        Assert.Equal("Diaz", _business.GetCustomerLName("2"));
        Assert.Equal("987-65-4321", _business.GetCustomerSSN("2"));
        Assert.Equal("1975-11-30", _business.GetCustomerBDay("2"));
    }

    [Fact]
    public void AddsACustomerAndRefusesADuplicateID()
    {
        _business.AddCustomer("3", "Cy", "Ng", "555-12-3456", "2001-02-03");

        Assert.Equal("Cy Ng", _business.GetCustomerFName("3") + " " + _business.GetCustomerLName("3"));
        // The count staying at 3 shows that the refused insert left no row behind.
        Assert.ThrowsAny<Exception>(() => _business.AddCustomer("3", "Di", "Ng", "555-12-0000", "2002-02-02"));
        Assert.Equal(3, _business.GetAllCustomerNames().Count);
    }

    [Fact]
    public void UpdatesACustomerAndAnUnknownIDUpdatesNothing()
    {
        _business.UpdateCustomer("1", "Anne", "Leigh", "111-22-3333", "1981-05-13");
        // An ID with no row is not an error; the update changes nothing.
        _business.UpdateCustomer("9", "Nobody", "Here", "000-00-0000", "2000-01-01");

        Assert.Equal(new[] { "Anne", "Leigh", "111-22-3333", "1981-05-13" }, new[] {
            _business.GetCustomerFName("1"), _business.GetCustomerLName("1"),
            _business.GetCustomerSSN("1"), _business.GetCustomerBDay("1") });
        Assert.Equal(new[] { "Anne Leigh", "Bob Diaz" }, _business.GetAllCustomerNames().OrderBy(name => name));
    }

    [Fact]
    public void DeletesACustomerAndAnUnknownIDDeletesNothing()
    {
        _business.DeleteCustomer("2");
        _business.DeleteCustomer("9");

        Assert.Equal(new[] { "Ann Lee" }, _business.GetAllCustomerNames());
    }

    [Fact]
    public void ReadsACustomersTransactionsDepositsAndWithdrawalsEachOfItsOwnType()
    {
        AddTransactions();

        // Trace: rows 1, 2 and 3 belong to customer 1. Rows 1 (500) and 3 (75) are deposits, and
        // row 2 (-120.5) is the only withdrawal.
        Assert.Equal(new long[] { 1, 2, 3 }, TransIDs(_business.GetCustomerTransactionsAll("1")));
        Assert.Equal(new long[] { 1, 3 }, TransIDs(_business.GetCustomerDeposits("1")));
        Assert.Equal(new long[] { 2 }, TransIDs(_business.GetCustomerWithdrawals("1")));
        // Customer 2 has only the withdrawal of -40, so its deposit result is an empty table, not
        // null.
        Assert.Empty(_business.GetCustomerDeposits("2").Rows);
    }

    [Fact]
    public void LinqToSqlReadsTheCustomerTable()
    {
        using (SqliteConnection conn = Connect())
        {
            using (LinqSQLDataContext context = new LinqSQLDataContext(conn))
                Assert.Equal("Bob", context.GetTable<CustomerRow>().Single(c => c.CustID == 2).CustFName);
            using (LinqSQLDataContext context = new LinqSQLDataContext(conn, new AttributeMappingSource()))
                Assert.Equal(new[] { "Ann Lee", "Bob Diaz" },
                    context.GetTable<CustomerRow>().OrderBy(c => c.CustID).ToList().Select(c => c.CustFName + " " + c.CustLName));
        }
    }
}
