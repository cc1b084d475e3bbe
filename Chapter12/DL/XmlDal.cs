/*
 * Implements IDal over an XML file whose root NewDataSet holds Table1 customer elements and Table2
 * transaction elements. Every method reloads the whole file, so nothing is cached and changes on
 * disk show up on the next call. Lookups return null when nothing matches. The three write methods
 * throw NotSupportedException, which leaves this store read-only. Transaction queries become
 * DataTables either through DataSet.ReadXml or through ConvertToDataTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Collections;
using System.Data;
using System.Reflection;

namespace Chapter12.DL
{
    public class XmlDal : IDal
    {
        /// <summary>
        /// Path.GetFullPath resolves against the process's current directory when the object is
        /// built, so changing the directory later does not move the file this instance reads.
        /// </summary>
        string _cs = Path.GetFullPath("CustomerInfo.xml");

        public List<string> GetAllCustomerNames()
        {
            List<string> allNames = new List<string>();
            XDocument doc = XDocument.Load(_cs);

            // Only Table1 elements directly under the root count as customers. Each must contain
            // CustFName and CustLName; otherwise Element returns null and .Value throws
            // NullReferenceException.
            var branchQuery =
                from cust in doc.Elements("NewDataSet").Elements("Table1")
                select cust;

            foreach (XElement cust in branchQuery)
            {
                string fullName = cust.Element("CustFName").Value + " " + cust.Element("CustLName").Value;
                allNames.Add(fullName);
            }
            return allNames;
        }
        public string GetFirstCustomerID()
        {
            string s = null;
            XDocument doc = XDocument.Load(_cs);

            // The result is in document order, so "first" means the first Table1 in the file. No
            // customer gives null.
            XElement branchQuery =
                (from cust in doc.Elements("NewDataSet").Elements("Table1")
                select cust).FirstOrDefault();

            // The ?. operator covers only a missing customer; a Table1 that lacks CustID still
            // throws.
            s = branchQuery?.Element("CustID").Value; 
            return s; 
        }
        public string GetOneCustID(string FName, string LName)
        {
            string s = null;
            XDocument doc = XDocument.Load(_cs);

            // Names are compared with ordinal, case-sensitive string equality. No match gives
            // null.
            XElement branchQuery =
                (from cust in doc.Elements("NewDataSet").Elements("Table1")
                 where cust.Element("CustFName").Value == FName &&
                 cust.Element("CustLName").Value == LName
                 select cust).FirstOrDefault();

            s = branchQuery?.Element("CustID").Value;
            return s;
        }
        public string GetCustomerFirstName(string cID)
        {
            string s = null;
            XDocument doc = XDocument.Load(_cs);

            // Matches the exact CustID text. An unknown ID gives null.
            XElement branchQuery =
                (from cust in doc.Elements("NewDataSet").Elements("Table1")
                 where cust.Element("CustID").Value == cID
                 select cust).FirstOrDefault();

            s = branchQuery?.Element("CustFName").Value;
            return s;
        }
        public string GetCustomerLastName(string cID)
        {
            string s = null;
            XDocument doc = XDocument.Load(_cs);

            XElement branchQuery =
                (from cust in doc.Elements("NewDataSet").Elements("Table1")
                 where cust.Element("CustID").Value == cID
                 select cust).FirstOrDefault();

            s = branchQuery?.Element("CustLName").Value;
            return s;
        }
        public string GetCustomerSSN(string cID)
        {
            string s = null;
            XDocument doc = XDocument.Load(_cs);

            XElement branchQuery =
                (from cust in doc.Elements("NewDataSet").Elements("Table1")
                 where cust.Element("CustID").Value == cID
                 select cust).FirstOrDefault();

            s = branchQuery?.Element("CustSSN").Value;
            return s;
        }
        public string GetCustomerBDay(string cID)
        {
            string s = null;
            XDocument doc = XDocument.Load(_cs);

            XElement branchQuery =
                (from cust in doc.Elements("NewDataSet").Elements("Table1")
                 where cust.Element("CustID").Value == cID
                 select cust).FirstOrDefault();

            s = branchQuery?.Element("CustBDay").Value;
            return s;
        }
        /// <summary>
        /// Callers that need to add, change or delete customers must use SQLDAL.
        /// </summary>
        public void AddCustomer(string cID, string cFName, string cLName, string cSSN, string cBDay)
        {
            throw new NotSupportedException();
        }
        public void UpdateCustomer(string cID, string cFName, string cLName, string cSSN, string cBDay)
        {
            throw new NotSupportedException();
        }
        public void DeleteCustomer(string cID)
        {
            throw new NotSupportedException();
        }
        public DataTable GetCustomerTransactionsAll(string cID)
        {
            DataSet ds = new DataSet();
            XDocument doc = XDocument.Load(_cs);
            
            // ReadXml infers a schema from the document, creating one DataTable for each repeated
            // element name, with string columns.
            ds.ReadXml(doc.CreateReader());
            // Tables[1] is the second inferred table, which holds transactions when Table1
            // elements come before Table2 elements in the file. A file with no Table2 elements has
            // no such table, and the index throws IndexOutOfRangeException.
            DataTable dt = ds.Tables[1];
            // Field<string> returns null for a missing CustID cell, which never equals a non-null
            // cID.
            EnumerableRowCollection<DataRow> fRows =
                dt.AsEnumerable().Where(rows => rows.Field<string>("CustID") == cID);

            // Clone copies the columns but no rows. ImportRow then copies each matching row's
            // values, because a row that belongs to one table cannot be added directly to another.
            DataTable result = dt.Clone();
            foreach (DataRow rows in fRows) 
            {
                result.ImportRow(rows);
            }
            return result;
        }
        public DataTable GetCustomerWithdrawals(string cID)
        {
            XDocument doc = XDocument.Load(_cs);

            // Selects the customer's Table2 elements whose TransType is 'Withdrawal'.
            IEnumerable<XElement> result = doc.Elements("NewDataSet").Elements("Table2").Where
                (trans => trans.Element("CustID").Value == cID && trans.Element("TransType").Value == "Withdrawal");

            // The columns are the transaction's fields, as the SQL store returns them.
            return ConvertToDataTable(result.Select(trans => new { TransID = trans.Element("TransID").Value,
                CustID = trans.Element("CustID").Value, TransAmount = trans.Element("TransAmount").Value,
                TransDate = trans.Element("TransDate").Value }));
        }
        public DataTable GetCustomerDeposits(string cID)
        {
            XDocument doc = XDocument.Load(_cs);

            // This filter matches the withdrawal one except that the type must be 'Deposit'.
            // Unlike the SQL store, every column of the result is a string.
            IEnumerable<XElement> result = doc.Elements("NewDataSet").Elements("Table2").Where
                (trans => trans.Element("CustID").Value == cID && trans.Element("TransType").Value == "Deposit");

            return ConvertToDataTable(result.Select(trans => new { TransID = trans.Element("TransID").Value,
                CustID = trans.Element("CustID").Value, TransAmount = trans.Element("TransAmount").Value,
                TransDate = trans.Element("TransDate").Value }));
        }
        /// <summary>
        /// Builds a DataTable with one column per public property of the items, typed as those
        /// properties are. The anonymous objects from the withdrawal and deposit queries therefore
        /// become four string columns.
        /// </summary>
        public DataTable ConvertToDataTable<T>(IEnumerable<T> queryResult)
        {
            DataTable tbl = new DataTable("Result");
            PropertyInfo[] props = null;
            // A null sequence or an empty one gives a table named "Result" with no columns and no
            // rows.
            if (queryResult == null)
                return tbl;
            foreach (T item in queryResult)
            {
                if (props == null)
                {
                    // Columns come from the first item's runtime type. Later items are read
                    // through the same PropertyInfo objects, so every item must share that type.
                    props = item.GetType().GetProperties();
                    foreach (var prop in props)
                    {
                        Type ptype = prop.PropertyType;
                        // DataColumn cannot take a Nullable<T> type, so an int? property becomes
                        // an int column, and its null values are stored as DBNull below.
                        if (ptype.IsGenericType
                            && (ptype.GetGenericTypeDefinition() == typeof(Nullable<>)))
                            ptype = ptype.GetGenericArguments()[0];
                        tbl.Columns.Add(new DataColumn(prop.Name, ptype));
                    }
                }

                var row = tbl.NewRow();
                foreach (var prop in props)
                    row[prop.Name] = prop.GetValue(item, null) ?? DBNull.Value;
                tbl.Rows.Add(row);
            }
            return tbl;
        }
   }
}
