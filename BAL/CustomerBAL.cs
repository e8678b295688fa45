using System.Collections.Generic;
using System.Data.SqlClient;
using DAL;
namespace BAL
{
    public class CustomerBAL
    {
        public IEnumerable<Customer> Load()
        {
            CustomerDAL ui = null;
            try
            {
                ui = new CustomerDAL();
                return ui.Load();
            }
            catch
            {
                throw;
            }
            finally
            {
                ui = null;
            }
        }
    }
}
