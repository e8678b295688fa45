using System.Configuration;
using System.Data.Common;

namespace DAL
{
    public abstract class DataAccess
    {
        /// <summary>
        /// Returns the NodeByWCF connection string from the site's Web.config.
        /// </summary>
        public string ConnectionString { 
            get {
                return ConfigurationManager.ConnectionStrings["NodeByWCF"].ConnectionString;
             } 
        }


        /// <summary>
        /// Caller must supply an open connection on cmd; returns rows affected.
        /// </summary>
        protected int ExecuteNonQuery(DbCommand cmd)
        {
            return cmd.ExecuteNonQuery();
        }
        protected System.Data.IDataReader ExecuteReader(System.Data.Common.DbCommand cmd)
        {
            return ExecuteReader(cmd, System.Data.CommandBehavior.Default);
        }
        /// <summary>
        /// Caller owns the returned reader and must dispose it.
        /// </summary>
        protected System.Data.IDataReader ExecuteReader(System.Data.Common.DbCommand cmd, System.Data.CommandBehavior behavior)
        {
            return cmd.ExecuteReader(behavior);
        }
        /// <summary>
        /// Returns the first column of the first row, or null when there are no rows.
        /// </summary>
        protected object ExecuteScalar(System.Data.Common.DbCommand cmd)
        {
            return cmd.ExecuteScalar();
        }
    }
}
