/*
 * Static data access for products in the current site's SQL Server database, with every call
 * getting its connection string from Global.DBConnectionString(Utility.GetSiteID). Each method
 * opens its own connection for one stored procedure and closes it before returning, so no state is
 * shared between calls. Reads come back either as whole DataSets via SqlHelper or as string arrays
 * built row by row. Writes send typed parameters with ExecuteNonQuery.
 */
namespace LabelAssist
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Collections;
    using Microsoft.ApplicationBlocks.Data;    //  SQLHelper

    /// <summary>
    /// Summary description for DBProdcuts.
    /// </summary>
    public class DBProdcuts
    {
        /// <summary>
        /// Private, so callers use only the static members; the argument is not kept.
        /// </summary>
        private DBProdcuts(string sConnectionString)
        { }

        /// <summary>
        /// Returns an already opened connection for the current site, and the caller then owns it
        /// and must dispose it.
        /// </summary>
        static private SqlConnection GetConnection(string connectionString)
        {
            SqlConnection conn = null;
            conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Fills a DataSet from ds_GetProducts on an open connection, then disposes that
        /// connection; the DataSet stays usable afterwards because it holds its rows in memory,
        /// detached from the connection.
        /// </summary>
        static public DataSet DS_GetAllProdcuts()
        {
            DataSet ds = null;
            SqlConnection conn = GetConnection(Global.DBConnectionString(Utility.GetSiteID));
            ds = SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, "ds_GetProducts");
            if (conn != null) conn.Dispose();
            return ds;
        }

        /// <summary>
        /// Same pattern as DS_GetAllProdcuts, but runs ds_GetCategory.
        /// </summary>
        static public DataSet DS_GetProdCategory()
        {
            DataSet ds = null;
            SqlConnection conn = GetConnection(Global.DBConnectionString(Utility.GetSiteID));
            ds = SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, "ds_GetCategory");
            if (conn != null) conn.Dispose();
            return ds;
        }

        /// <summary>
        /// Inserts a product through the CreateNewProduct procedure. IDs go as fixed-length
        /// char(10), so values shorter than ten characters are stored space-padded; that is why the
        /// readers below trim what they read back.
        /// </summary>
        static public void CreateNewProduct(string sProdID, string custID, string sDescr, string sLabel, bool bInternalUse)
        {
            // The using block disposes the connection even if ExecuteNonQuery throws, so the
            // explicit Close covers only the normal path.
            using (SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {
                SqlCommand command = new SqlCommand("CreateNewProduct", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@ProdID", SqlDbType.Char, 10).Value = sProdID;
                command.Parameters.Add("@CustID", SqlDbType.Char, 10).Value = custID;
                command.Parameters.Add("@Descr", SqlDbType.NVarChar, 128).Value = sDescr;
                command.Parameters.Add("@Label", SqlDbType.NVarChar, 50).Value = sLabel;
                command.Parameters.Add("@Internal", SqlDbType.Bit, 1).Value = bInternalUse;

                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Despite its name, this runs the UpdateProduct procedure with the same five parameters,
        /// types and sizes as CreateNewProduct.
        /// </summary>
        static public void UpdateCustomer(string sProdID, string custID, string sDescr, string sLabel, bool bInternalUse)
        {
            using (SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {
                SqlCommand command = new SqlCommand("UpdateProduct", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@ProdID", SqlDbType.Char, 10).Value = sProdID;
                command.Parameters.Add("@CustID", SqlDbType.Char, 10).Value = custID;
                command.Parameters.Add("@Descr", SqlDbType.NVarChar, 128).Value = sDescr;
                command.Parameters.Add("@Label", SqlDbType.NVarChar, 50).Value = sLabel;
                command.Parameters.Add("@Internal", SqlDbType.Bit, 1).Value = bInternalUse;

                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Runs DeleteProduct with the product ID and customer ID as char(10) parameters.
        /// </summary>
        static public void DeleteCustomer(string sProdID, string sCustID)
        {
            using (SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {
                SqlCommand command = new SqlCommand("DeleteProduct", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@ProdID", SqlDbType.Char, 10).Value = sProdID;
                command.Parameters.Add("@CustID", SqlDbType.Char, 10).Value = sCustID;

                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the ProductID of each row from GetProductsForCust for one customer and
        /// internal-use flag, in reader order; if no rows come back, the result is an empty array,
        /// not null.
        /// </summary>
        static public string[] GetProductsForCust(string sCustID, bool bInternalUse)
        {
            string[] products;
            SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));
            SqlCommand command = new SqlCommand("GetProductsForCust", conn);
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.Add("@CustID", SqlDbType.Char, 10).Value = sCustID;
            command.Parameters.Add("@Internal", SqlDbType.Bit, 1).Value = bInternalUse;

            conn.Open();
            SqlDataReader reader = command.ExecuteReader();
            ArrayList arrProducts = new ArrayList();

            // Trim strips char padding, e.g. "AB12" stored in char(10) reads as "AB12" plus six
            // spaces and is returned as "AB12".
            while (reader.Read())
                arrProducts.Add(reader["ProductID"].ToString().Trim());

            reader.Close();
            conn.Close();

            // ToArray(typeof(string)) builds a typed Array, which the cast turns into string[].
            products = (string[])arrProducts.ToArray(typeof(string));
            return products;
        }


        /// <summary>
        /// Runs the same procedure with the same parameters as GetProductsForCust but collects the
        /// Label column, so calling both for one customer queries the database twice.
        /// </summary>
        public static string[] GetProductLabels(string sCustID, bool bInternalUse)
        {
            string[] products;
            SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));
            SqlCommand command = new SqlCommand("GetProductsForCust", conn);
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.Add("@CustID", SqlDbType.Char, 10).Value = sCustID;
            command.Parameters.Add("@Internal", SqlDbType.Bit, 1).Value = bInternalUse;
            conn.Open();
            SqlDataReader reader = command.ExecuteReader();
            ArrayList arrProducts = new ArrayList();

            while (reader.Read())
                arrProducts.Add(reader["Label"].ToString().Trim());

            reader.Close();
            conn.Close();

            products = (string[])arrProducts.ToArray(typeof(string));

            return products;
        }

    }
}
