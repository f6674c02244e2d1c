/*
 * Static data access for category rows; each call runs a stored procedure against the connection
 * string for the current site. DataSet reads go through SqlHelper on a connection that
 * GetConnection opens. Writes open a fresh connection inside a using block and run a command with
 * fixed-size typed parameters. The two string-array reads share one procedure and differ only in
 * the column they collect.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Microsoft.ApplicationBlocks.Data;

namespace LabelAssist
{
	/// <summary>
	/// Database Category class.
	/// </summary>
	public class DBCategory
    {
        /// <summary>
        /// The constructor is private, so the class is reached only through its static members; the
        /// argument is ignored.
        /// </summary>
        private DBCategory(string sConnectionString) {

		}
        
		#region "GetConnection(*)"
		/// <summary>
		/// Ignores its argument, builds the current site's connection string itself and returns the
		/// connection already open, so callers must dispose it.
		/// </summary>
		private static SqlConnection GetConnection(string connectionString) {
			// Create datbase connection object
            SqlConnection c = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));

			// Open database
			c.Open();

			return c;
		}
		#endregion

		#region *** Category related ***

		public static DataSet DS_GetAllCategory() {
			DataSet dSet = null;
            // ExecuteDataset fills the DataSet completely, so the connection can be disposed
            // before the caller reads any rows.
            SqlConnection ctn = GetConnection(Global.DBConnectionString(Utility.GetSiteID));
			dSet = SqlHelper.ExecuteDataset(ctn, CommandType.StoredProcedure, "ds_GetCategory");
			if (ctn != null)
				ctn.Dispose();

			return dSet;
		}

		/// <summary>
		/// Runs the same ds_GetCategory procedure as DS_GetAllCategory, so both methods return the
		/// same rows.
		/// </summary>
		public static DataSet DS_GetDeptCategory() {
			DataSet dSet = null;
            SqlConnection ctn = GetConnection(Global.DBConnectionString(Utility.GetSiteID));
			dSet = SqlHelper.ExecuteDataset(ctn, CommandType.StoredProcedure, "ds_GetCategory");
			if (ctn != null)
				ctn.Dispose();

			return dSet;

		}

		/// <summary>
		/// Values go out as Char(10) IDs, NVarChar(128) description, NVarChar(50) label and a bit
		/// flag; the using block disposes the connection even if ExecuteNonQuery throws.
		/// </summary>
		public static void CreateNewCategory(string sProdID, string custID, string sDescr, string sLabel, bool bInternalUse) {
            using (SqlConnection cn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {

                SqlCommand cmd = new SqlCommand("CreateNewCategory", cn);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@ProdID", SqlDbType.Char, 10).Value = sProdID;
                cmd.Parameters.Add("@CustID", SqlDbType.Char, 10).Value = custID;
                cmd.Parameters.Add("@Descr", SqlDbType.NVarChar, 128).Value = sDescr;
                cmd.Parameters.Add("@Label", SqlDbType.NVarChar, 50).Value = sLabel;
                cmd.Parameters.Add("@Internal", SqlDbType.Bit, 1).Value = bInternalUse;
                cn.Open();
                cmd.ExecuteNonQuery();
                cn.Close();
            }
		}

		/// <summary>
		/// Mirrors CreateNewCategory parameter for parameter, so both procedures must accept the
		/// same names and sizes.
		/// </summary>
		public static void UpdateCategory(string sProdID, string custID, string sDescr, string sLabel, bool bInternalUse) {
            using (SqlConnection cn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {
                SqlCommand cmd = new SqlCommand("UpdateCategory", cn);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@ProdID", SqlDbType.Char, 10).Value = sProdID;
                cmd.Parameters.Add("@CustID", SqlDbType.Char, 10).Value = custID;
                cmd.Parameters.Add("@Descr", SqlDbType.NVarChar, 128).Value = sDescr;
                cmd.Parameters.Add("@Label", SqlDbType.NVarChar, 50).Value = sLabel;
                cmd.Parameters.Add("@Internal", SqlDbType.Bit, 1).Value = bInternalUse;
                cn.Open();
                cmd.ExecuteNonQuery();
                cn.Close();
            }
		}

		/// <summary>
		/// Only the product and customer IDs are passed, each as Char(10), the same key shape the
		/// create and update calls send.
		/// </summary>
		public static void DeleteCategory(string sProdID, string sCustID) {
            using (SqlConnection cn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {
                SqlCommand cmd = new SqlCommand("DeleteCategory", cn);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@ProdID", SqlDbType.Char, 10).Value = sProdID;
                cmd.Parameters.Add("@CustID", SqlDbType.Char, 10).Value = sCustID;
                cn.Open();
                cmd.ExecuteNonQuery();
                cn.Close();
            }
		}

		/// <summary>
		/// Collects the trimmed ProductID of each row GetCategoryForDepartment returns for the
		/// customer and internal-use flag; no rows gives an empty array.
		/// </summary>
		public static string[] GetCategoryForDepeartment(string sCustID, bool bInternalUse) {
			string[] rtn;
            SqlConnection cn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));
			SqlCommand cmd = new SqlCommand("GetCategoryForDepartment", cn);

			cmd.CommandType = CommandType.StoredProcedure;

			cmd.Parameters.Add("@CustID", SqlDbType.Char, 10).Value = sCustID;
			cmd.Parameters.Add("@Internal", SqlDbType.Bit, 1).Value = bInternalUse;

			cn.Open();

			SqlDataReader dr = cmd.ExecuteReader();
			ArrayList prods = new ArrayList();
			while(dr.Read()) 
                prods.Add(dr["ProductID"].ToString().Trim());

			dr.Close();
			cn.Close();

			// ToArray(typeof(string)) builds a typed string[] from the ArrayList, and the cast
			// holds because every element added was a string.
			rtn = (string[])(prods.ToArray(typeof(string)));

			return rtn;
		}

		/// <summary>
		/// Runs the same query as GetCategoryForDepeartment but collects the trimmed Label column
		/// instead of ProductID.
		/// </summary>
		public static string[] GetCategoryLabels(string sCustID, bool bInternalUse) {
			string[] labels;
            SqlConnection cn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));
			SqlCommand cmd = new SqlCommand("GetCategoryForDepartment", cn);

			cmd.CommandType = CommandType.StoredProcedure;

			cmd.Parameters.Add("@CustID", SqlDbType.Char, 10).Value = sCustID;
			cmd.Parameters.Add("@Internal", SqlDbType.Bit, 1).Value = bInternalUse;

			cn.Open();

			SqlDataReader dr = cmd.ExecuteReader();
			ArrayList lb = new ArrayList();
			while(dr.Read()) 
                lb.Add(dr["Label"].ToString().Trim());

			dr.Close();
			cn.Close();

			labels = (string[])(lb.ToArray(typeof(string)));

			return labels;
		}
		#endregion
	}
}
