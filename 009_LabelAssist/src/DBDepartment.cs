/*
 * Static data access for department rows, keyed by a CustID value, through stored procedures on
 * the current site's database. DS_GetAllDepartment and GetDepartment both read ds_GetDepartment,
 * one as a DataSet and one as a trimmed CustID array. Create, update and delete each run on a
 * connection inside a using block. ValidDepartment backs the "department" check in
 * AsyncRequestResult.CheckMaster.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Microsoft.ApplicationBlocks.Data;

namespace LabelAssist
{
	/// <summary>
	/// Database Department class.
	/// </summary>
	public class DBDepartment
    {
        /// <summary>
        /// The constructor is private and its parameter is ignored; only the static members are
        /// used.
        /// </summary>
        private DBDepartment(string sConnectionString) { 
		}
        
		#region "GetConnection(*)"
		/// <summary>
		/// The connectionString argument is not used; the site's string is looked up again and the
		/// connection is returned open.
		/// </summary>
		private static SqlConnection GetConnection(string connectionString) {
			// Create datbase connection object
            SqlConnection c = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));

			// Open database
			c.Open();

			return c;
		}
		#endregion

		/// <summary>
		/// The DataSet is filled completely before the connection is disposed, so the caller can
		/// use it after the connection closes.
		/// </summary>
		public static DataSet DS_GetAllDepartment() {
			DataSet dSet = null;
            SqlConnection ctn = GetConnection(Global.DBConnectionString(Utility.GetSiteID));
			dSet = SqlHelper.ExecuteDataset(ctn, CommandType.StoredProcedure, "ds_GetDepartment");
			if (ctn != null)
				ctn.Dispose();

			return dSet;
		}

		public static void CreateNewDepartment(string custID, string sName) {
            using (SqlConnection cn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {

                SqlCommand cmd = new SqlCommand("CreateNewDepartment", cn);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@CustID", SqlDbType.Char, 10).Value = custID;
                cmd.Parameters.Add("@Name", SqlDbType.NVarChar, 128).Value = sName;
                cn.Open();
                cmd.ExecuteNonQuery();
                cn.Close();
            }
		}

		public static void UpdateDepartment(string custID, string sName) {
            using (SqlConnection cn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {

                SqlCommand cmd = new SqlCommand("UpdateDepartment", cn);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@CustID", SqlDbType.Char, 10).Value = custID;
                cmd.Parameters.Add("@Name", SqlDbType.NVarChar, 128).Value = sName;
                cn.Open();
                cmd.ExecuteNonQuery();
                cn.Close();
            }
		}

		public static void DeleteDepartment(string sCustID) {
            using (SqlConnection cn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {

                SqlCommand cmd = new SqlCommand("DeleteDepartment", cn);

                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@CustID", SqlDbType.Char, 10).Value = sCustID;
                cn.Open();
                cmd.ExecuteNonQuery();
                cn.Close();
            }
		}

		/// <summary>
		/// Reads the CustID column of ds_GetDepartment and trims each value, so trailing spaces are
		/// removed; no rows gives an empty array.
		/// </summary>
		public static string[] GetDepartment() {
			string[] rtn;
            SqlConnection cn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));
			SqlCommand cmd = new SqlCommand("ds_GetDepartment", cn);

			cmd.CommandType = CommandType.StoredProcedure;
			cn.Open();

			SqlDataReader dr = cmd.ExecuteReader();
			ArrayList cljobs = new ArrayList();
			while(dr.Read()) 
                cljobs.Add(dr["CustID"].ToString().Trim());

			dr.Close();

			rtn = (string[])(cljobs.ToArray(typeof(string)));

			cn.Close();

			return rtn;
		}

		public static bool ValidDepartment(string sCustomer) {
            SqlConnection cn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));
			SqlCommand cmd = new SqlCommand("DepartmentExist", cn);

			cmd.CommandType = CommandType.StoredProcedure;

			SqlParameter paramcust = new SqlParameter("@cust", SqlDbType.NVarChar, 50);
			paramcust.Value = sCustomer;

			cmd.Parameters.Add(paramcust);

			cn.Open();

			bool rtn = Convert.ToBoolean(cmd.ExecuteScalar());

			cn.Close();

			return rtn;
		}
	}
}
