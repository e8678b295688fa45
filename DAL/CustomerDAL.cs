using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
namespace DAL
{
    /// <summary>
    /// Loads customers by reading the whole Customer table into memory, then handing out one
    /// Customer per row.
    /// </summary>
    public class CustomerDAL : DataAccess
    {
        /// <summary>
        /// Runs lazily: nothing queries the database until enumeration starts, and the finally
        /// block runs when enumeration ends or the enumerator is disposed.
        /// </summary>
        public IEnumerable<Customer> Load()
        {
            var conn = new SqlConnection(this.ConnectionString);
            var dAd = new SqlDataAdapter("select * from Customer", conn);
            dAd.SelectCommand.CommandType = CommandType.Text;
            var dt = new DataTable();
            try
            {
                // Fill opens and closes the connection itself, so conn is never left open here.
                dAd.Fill(dt);
                foreach (DataRow row in dt.Rows)
                {
                    Customer customer = new Customer();
                    // Throws if a row's ID is not convertible to an int.
                    customer.ID = Convert.ToInt32(row["ID"]);
                    // A null database value yields an empty string, not null.
                    customer.Name = row["Name"].ToString();
                   
                    yield return customer;
                }

            }

            finally
            {
                dAd.Dispose();
                conn.Close();
                conn.Dispose();
            }
        }
    }
}
