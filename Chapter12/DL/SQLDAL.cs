/*
 * Implements IDal over a SQL Server Compact database file. Each method builds its own
 * SqlCeConnection from one fixed connection string, runs a single parameterized text command, and
 * closes the connection, so the class keeps no state between calls and no call order is needed.
 * Scalar lookups return null when no row matches. Transaction queries fill DataTables through
 * SqlCeDataAdapter. The write methods do not report how many rows they affected.
 */
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Data;

namespace Chapter12.DL
{
    public class SQLDAL : IDal
    {
        /// <summary>
        /// ADO.NET replaces |DataDirectory| at open time with the application's data directory, so
        /// the .sdf file is found there rather than at a literal path.
        /// </summary>
        private string _cs = "Data Source=|DataDirectory|\\CustomerInfo.sdf";
        public string GetFirstCustomerID()
        {
        string s = null;
        using (SqlCeConnection conn = new SqlCeConnection(_cs))
        {
            // TOP(1) without ORDER BY leaves the choice of row to the engine. An empty table
            // gives null.
            using (SqlCeCommand cmd = new SqlCeCommand("SELECT TOP(1) CustID FROM CUSTOMER"))
            {
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                conn.Open();
                cmd.ExecuteNonQuery();
                // ExecuteScalar gives the first column of the first row, or null when there is no
                // row; the ?. operator keeps that null instead of throwing.
                s = cmd.ExecuteScalar()?.ToString();
                conn.Close();
            }
        }
        return s; 
        }
        public string GetOneCustID(string FName, string LName)
        {
            string s = null;
            using (SqlCeConnection conn = new SqlCeConnection(_cs))
            {
                // When several customers share both names, only one CustID is returned, and the
                // engine picks it because there is no ORDER BY. No match gives null.
                using (SqlCeCommand cmd = new SqlCeCommand("SELECT TOP(1) CustID FROM CUSTOMER WHERE CustFName=@VAL1 AND CustLName=@VAL2"))
                {
                    // Parameters keep the names out of the SQL text, so a quote in a name such as
                    // O'Neil needs no escaping.
                    cmd.Parameters.Add("@VAL1", SqlDbType.NVarChar).Value = FName;
                    cmd.Parameters.Add("@VAL2", SqlDbType.NVarChar).Value = LName;
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    s = cmd.ExecuteScalar()?.ToString();
                    conn.Close();
                }
            }
            return s;
        }
        public List<string> GetAllCustomerNames()
        {
            // With no rows in CUSTOMER, the method returns this empty list, not null.
            List<string> allNames = new List<string>();
            using (SqlCeConnection conn = new SqlCeConnection(_cs))
            {
                using (SqlCeCommand cmd = new SqlCeCommand("SELECT CustFName, CustLName FROM CUSTOMER"))
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    conn.Open();
                    // Rows come in whatever order the engine returns, so list positions need not
                    // follow CustID order.
                    SqlCeDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // Both cells are objects, so + joins their string forms: "Ann" and "Lee"
                        // give "Ann Lee", and a NULL last name gives "Ann " because DBNull turns
                        // into an empty string.
                        string fullName = reader["CustFName"] + " " + reader["CustLName"];
                        allNames.Add(fullName);
                    }
                    conn.Close();
                }
            }
            return allNames;
        }
        public string GetCustomerFirstName(string cID)
        {
            string s = null;
            using (SqlCeConnection conn = new SqlCeConnection(_cs))
            {
                // CustID is passed as NVarChar. An unknown ID makes ExecuteScalar return null, which
                // is returned as is.
                using (SqlCeCommand cmd = new SqlCeCommand("SELECT CustFName FROM CUSTOMER WHERE CustID=@VAL1"))
                {
                    cmd.Parameters.Add("@VAL1", SqlDbType.NVarChar).Value = cID;
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    s = cmd.ExecuteScalar()?.ToString();
                    conn.Close();
                }
            }
            return s;
        }
        public string GetCustomerLastName(string cID)
        {
            string s = null;
            using (SqlCeConnection conn = new SqlCeConnection(_cs))
            {
                using (SqlCeCommand cmd = new SqlCeCommand("SELECT CustLName FROM CUSTOMER WHERE CustID=@VAL1"))
                {
                    cmd.Parameters.Add("@VAL1", SqlDbType.NVarChar).Value = cID;
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    s = cmd.ExecuteScalar()?.ToString();
                    conn.Close();
                }
            }
            return s;
        }
        public string GetCustomerSSN(string cID)
        {
            string s = null;
            using (SqlCeConnection conn = new SqlCeConnection(_cs))
            {
                using (SqlCeCommand cmd = new SqlCeCommand("SELECT CustSSN FROM CUSTOMER WHERE CustID=@VAL1"))
                {
                    cmd.Parameters.Add("@VAL1", SqlDbType.NVarChar).Value = cID;
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    // A NULL CustSSN comes back as DBNull, which ToString turns into an empty
                    // string rather than null, so an empty result can also mean a known customer
                    // with no value.
                    s = cmd.ExecuteScalar()?.ToString();
                    conn.Close();
                }
            }
            return s;
        }
        public string GetCustomerBDay(string cID)
        {
            string s = null;
            using (SqlCeConnection conn = new SqlCeConnection(_cs))
            {
                using (SqlCeCommand cmd = new SqlCeCommand("SELECT CustBDay FROM CUSTOMER WHERE CustID=@VAL1"))
                {
                    cmd.Parameters.Add("@VAL1", SqlDbType.NVarChar).Value = cID;
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    // The value is turned into text with ToString, so if CustBDay holds a date,
                    // the text follows the current culture's date format.
                    s = cmd.ExecuteScalar()?.ToString();
                    conn.Close();
                }
            }
            return s;
        }
        /// <summary>
        /// All five values, the ID and birthday included, are sent as NVarChar. The caller supplies
        /// the ID; this method does not generate one.
        /// </summary>
        public void AddCustomer(string cID, string cFName, string cLName, string cSSN, string cBDay)
        {
            using (SqlCeConnection conn = new SqlCeConnection(_cs))
            {
                using (SqlCeCommand cmd = new SqlCeCommand("INSERT INTO CUSTOMER (CustID,CustFName,CustLName,CustSSN,CustBDay) VALUES (@VAL1,@VAL2,@VAL3,@VAL4,@VAL5)"))
                {
                    cmd.Parameters.Add("@VAL1", SqlDbType.NVarChar).Value = cID;
                    cmd.Parameters.Add("@VAL2", SqlDbType.NVarChar).Value = cFName;
                    cmd.Parameters.Add("@VAL3", SqlDbType.NVarChar).Value = cLName;
                    cmd.Parameters.Add("@VAL4", SqlDbType.NVarChar).Value = cSSN;
                    cmd.Parameters.Add("@VAL5", SqlDbType.NVarChar).Value = cBDay;
                    cmd.Connection = conn;
                    conn.Open();
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }
        public void UpdateCustomer(string cID, string cFName, string cLName, string cSSN, string cBDay)
        {
            using (SqlCeConnection conn = new SqlCeConnection(_cs))
            {
                // All four fields are overwritten at once, so a caller changing one field must
                // pass the current values of the others, for example from the Get methods. An ID
                // that matches no row updates nothing and raises no error, because the count from
                // ExecuteNonQuery is dropped.
                using (SqlCeCommand cmd = new SqlCeCommand("UPDATE CUSTOMER SET CustFName=@VAL2,CustLName=@VAL3,CustSSN=@VAL4,CustBDay=@VAL5 WHERE CustID=@VAL1"))
                {
                    cmd.Parameters.Add("@VAL1", SqlDbType.NVarChar).Value = cID;
                    cmd.Parameters.Add("@VAL2", SqlDbType.NVarChar).Value = cFName;
                    cmd.Parameters.Add("@VAL3", SqlDbType.NVarChar).Value = cLName;
                    cmd.Parameters.Add("@VAL4", SqlDbType.NVarChar).Value = cSSN;
                    cmd.Parameters.Add("@VAL5", SqlDbType.NVarChar).Value = cBDay;
                    cmd.Connection = conn;
                    conn.Open();
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }
        public void DeleteCustomer(string cID)
        {
            using (SqlCeConnection conn = new SqlCeConnection(_cs))
            {
                // An unknown ID deletes nothing and raises no error.
                using (SqlCeCommand cmd = new SqlCeCommand("DELETE FROM CUSTOMER WHERE CustID=@VAL1"))
                {
                    cmd.Parameters.Add("@VAL1", SqlDbType.NVarChar).Value = cID;
                    cmd.Connection = conn;
                    conn.Open();
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }
        public DataTable GetCustomerTransactionsAll(string cID)
        {
            // When no transaction matches, the returned table has no rows.
            DataTable dt = new DataTable();
            using (SqlCeConnection conn = new SqlCeConnection(_cs))
            {
                // SELECT * returns every TRANSACTIONS column, TransType included, unlike the
                // withdrawal and deposit queries, which return four fixed columns.
                using (SqlCeCommand cmd = new SqlCeCommand("SELECT * FROM TRANSACTIONS WHERE CustID=@VAL1"))
                {
                    cmd.Parameters.Add("@VAL1", SqlDbType.NVarChar).Value = cID;
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    // Fill opens the still-closed connection itself and closes it again
                    // afterwards, which is why no Open call comes before it.
                    using (SqlCeDataAdapter adp = new SqlCeDataAdapter(cmd))
                    {
                        adp.Fill(dt);
                    }
                    conn.Close();    
                }
            }
            return dt;
        }
        public DataTable GetCustomerWithdrawals(string cID)
        {
            DataTable dt = new DataTable();
            using (SqlCeConnection conn = new SqlCeConnection(_cs))
            {
                // A row is included only if TransType equals the literal 'Withdrawal'. The four
                // columns match the names XmlDal builds, so callers see the same column names from
                // either store.
                using (SqlCeCommand cmd = new SqlCeCommand("SELECT TransID, CustID, TransAmount, TransDate FROM TRANSACTIONS WHERE CustID=@VAL1 AND TransType='Withdrawal'"))
                {
                    cmd.Parameters.Add("@VAL1", SqlDbType.NVarChar).Value = cID;
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    using (SqlCeDataAdapter adp = new SqlCeDataAdapter(cmd))
                    {
                        adp.Fill(dt);
                    }
                    conn.Close();
                }
            }
            return dt;
        }
        public DataTable GetCustomerDeposits(string cID)
        {
            DataTable dt = new DataTable();
            using (SqlCeConnection conn = new SqlCeConnection(_cs))
            {
                // This is the same as the withdrawal query except for the 'Deposit' literal.
                using (SqlCeCommand cmd = new SqlCeCommand("SELECT TransID, CustID, TransAmount, TransDate FROM TRANSACTIONS WHERE CustID=@VAL1 AND TransType='Deposit'"))
                {
                    cmd.Parameters.Add("@VAL1", SqlDbType.NVarChar).Value = cID;
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    using (SqlCeDataAdapter adp = new SqlCeDataAdapter(cmd))
                    {
                        adp.Fill(dt);
                    }
                    conn.Close();
                }
            }
            return dt;
        }
    }
}
