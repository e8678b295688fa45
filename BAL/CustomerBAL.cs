/*
 * Loads customers by creating a new CustomerDAL on each call and returning its Load result
 * unchanged.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DAL;
namespace BAL
{
    public class CustomerBAL
    {
        public IEnumerable<Customer> Load()
        {
            CustomerDAL dal = null;
            try
            {
                dal = new CustomerDAL();
                return dal.Load();
            }
            catch
            {
                // A bare throw rethrows the caller-visible exception with its original stack
                // trace.
                throw;
            }
            finally
            {
                dal = null;
            }
        }
    }
}
