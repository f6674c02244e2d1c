/*----------------------------------------

	Module: Database Label Functions

	Description: This includes all the methods that direct
		communication with the database.
=========================================*/
using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;  // need to use SqlHelper.cs
using System.Data.SqlClient;

namespace LabelAssist
{
	/// <summary>
	/// Static-only gateway to the label stored procedures. Every call opens its own connection for
	/// the current site and releases it before returning.
	/// </summary>
	public class DBLabel
	{
		/// <summary>
		/// Private, so no instance is ever created; all members are static.
		/// </summary>
		private DBLabel(){}

		//------------------------------------------------------------------------
		private static SqlConnection GetConnection(string connectionString)
		{
			// Returns an already opened connection. The caller owns it and must dispose it, as the
			// using blocks below do.
			SqlConnection conn = new SqlConnection(connectionString);	
			conn.Open();
			return conn;
		}

		#region "Label"
		//------------------------------------------------------------------------
		public static DataSet DS_GetLabels(string sCustID, string cProdID)
		{
			DataSet ds = null;
			// ds is filled inside the using block, so the connection is released before the
			// DataSet is returned; the DataSet keeps its rows in memory.
			using( SqlConnection conn = GetConnection(Global.DBConnectionString(Utility.GetSiteID)) )
			{
				ds = SqlHelper.ExecuteDataset(conn,
					CommandType.StoredProcedure, "getLabelList",
					new SqlParameter("@CustID", sCustID), new SqlParameter("@ProdID", cProdID));
			}
			return ds;
		}
		//------------------------------------------------------------------------
		public static DataSet DS_GetLabels(string sCustID)
		{
			DataSet ds = null;
			using( SqlConnection conn = GetConnection(Global.DBConnectionString(Utility.GetSiteID)) )
			{
				// A null sCustID leaves the parameter unsent rather than passing SQL NULL.
				SqlParameter cmdParam = new SqlParameter("@CustID",SqlDbType.Char, 10);
				cmdParam.Value = sCustID;
				ds = SqlHelper.ExecuteDataset(conn,
					CommandType.StoredProcedure, "getLabelListByCustID", cmdParam);
			}
			return ds;
		}


		//------------------------------------------------------------------------
		public static DataSet GetLabels()
		{
			// Unlike the DS_ methods, this never throws. A connection that cannot open and a
			// failing query both yield null, so callers must check for null.
			DataSet ds = null;
			SqlConnection conn = null;
			try
			{
				try
				{
					conn = GetConnection(Global.DBConnectionString(Utility.GetSiteID));
				}
				catch
				{
					// The finally below still runs here, but conn is still null, so nothing is
					// disposed.
					return ds;
				}
				ds = SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, "getLabelList");
			}
			catch(Exception)
			{
			}
			finally
			{
				// Runs on both the success path and the swallowed-error path.
				if( conn != null )
					conn.Dispose();
			}
			return ds;
		}

		//------------------------------------------------------------------------
		public static void CreateNewLabel(string custID,
			string sProdID, string sDescr, string NDC, string sQty, string sMisc)
		{
			// if no failure, add record to the DB
			// using(...) - dispose() and closes the connection upon exit
			using( SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)) )
			{
				//创建命令，设置它的属性
				SqlCommand cmd = new SqlCommand("CreateNewLabel",conn);
				cmd.CommandType = CommandType.StoredProcedure; // set the type to stored procedure
				// add the Parameters
				cmd.Parameters.Add("@CustID", SqlDbType.Char, 10).Value = custID;
				// SqlClient binds stored procedure parameters by name, so these names must match
				// the procedure's, while the order of the Add calls does not matter.
				cmd.Parameters.Add("@ProdID",SqlDbType.Char, 10).Value = sProdID;
				cmd.Parameters.Add("@Descr",SqlDbType.Char, 128).Value = sDescr;
				cmd.Parameters.Add("@NDC",SqlDbType.Char, 10).Value = NDC;
				cmd.Parameters.Add("@Qty", SqlDbType.Char,4).Value = sQty;
				// Misc is the only Unicode parameter; the others are sent as non-Unicode Char.
				cmd.Parameters.Add("@Misc",SqlDbType.NVarChar, 256).Value = sMisc;
				//open the connection and execute the command
				conn.Open();
				// Errors are not caught here. A SqlException reaches the caller, and the using
				// block still disposes the connection.
				cmd.ExecuteNonQuery();
				conn.Close();
			}
		}

		//------------------------------------------------------------------------
		public static void UpdateLabel(string custID, string sProdID,
			string sDescr, string NDC, string sQty, string sMisc, int Id)
		{
			// using(...) - dispose() and closes the connection upon exit
			using( SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)) )
			{
				//创建命令，设置它的属性
				SqlCommand cmd = new SqlCommand("UpdateLabel",conn);
				cmd.CommandType = CommandType.StoredProcedure; // set the type to stored procedure
				// add the Parameters
				cmd.Parameters.Add("@CustID",SqlDbType.Char, 10).Value = custID;
				cmd.Parameters.Add("@ProdID",SqlDbType.Char, 10).Value = sProdID;
				cmd.Parameters.Add("@Descr",SqlDbType.Char, 128).Value = sDescr;
				cmd.Parameters.Add("@NDC",SqlDbType.Char, 10).Value = NDC;
				cmd.Parameters.Add("@Qty",SqlDbType.Char,4).Value = sQty;
				cmd.Parameters.Add("@Misc",SqlDbType.NVarChar, 256).Value = sMisc;
				cmd.Parameters.Add("@ID",SqlDbType.Int,4).Value = Id;
				//open the connection and execute the command
				conn.Open();
				cmd.ExecuteNonQuery();
				conn.Close();
			}
		}

		//------------------------------------------------------------------------
		public static void DeleteLabel(string sProdID, string sCustID, int ID )
		{
			// using(...) - dispose() and closes the connection upon exit
			using( SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID))  )
			{
				//创建命令，设置它的属性
				SqlCommand cmd = new SqlCommand("LabelApproveUpdate",conn);
				cmd.CommandType = CommandType.StoredProcedure; // set the type to stored procedure
				// add the Parameters
				cmd.Parameters.Add("@ProdID",SqlDbType.Char,10).Value = sProdID;
				cmd.Parameters.Add("@CustID",SqlDbType.Char,10).Value = sCustID;
				cmd.Parameters.Add("@ID",SqlDbType.Int,4).Value = ID;
				//open the connection and execute the command
				conn.Open();
				cmd.ExecuteNonQuery();
				conn.Close();
			}
		}
		//------------------------------------------------------------------------
		#endregion

		#region "Internal Label"
		//------------------------------------------------------------------------
		public static DataSet DS_GetInternalLabels(string sCustID, string sDept)
		{
			DataSet ds = null;
			using( SqlConnection conn = GetConnection(Global.DBConnectionString(Utility.GetSiteID)) )
			{

				// Both parameters go in one array; their values are set after construction and
				// before the call.
				SqlParameter[] cmdParam = new SqlParameter[2];
				cmdParam[0] = new SqlParameter("@CustID", SqlDbType.Char, 10);
				cmdParam[1] = new SqlParameter("@Dept", SqlDbType.Char, 10);
				cmdParam[0].Value = sCustID;
				// A null sDept leaves @Dept unsent rather than passing SQL NULL.
				cmdParam[1].Value = sDept;

				ds = SqlHelper.ExecuteDataset(conn,
					CommandType.StoredProcedure, "getInternalLabelListByCustID", cmdParam);
			}

			return ds;
		}

		//------------------------------------------------------------------------
		public static void CreateNewInternalLabel(string custID,
			string sProdID, string sData)
		{
			// if no failure, add record to the DB
			// using(...) - dispose() and closes the connection upon exit
			using( SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)) )
			{
				//创建命令，设置它的属性
				SqlCommand cmd = new SqlCommand("CreateNewInternalLabel",conn);
				cmd.CommandType = CommandType.StoredProcedure; // set the type to stored procedure
				// add the Parameters
				cmd.Parameters.Add("@CustID", SqlDbType.Char, 10).Value = custID;
				cmd.Parameters.Add("@ProdID",SqlDbType.Char, 10).Value = sProdID;
				// The internal label body is sent as Unicode, up to 1024 characters.
				cmd.Parameters.Add("@Data",SqlDbType.NVarChar, 1024).Value = sData;
				//open the connection and execute the command
				conn.Open();
				cmd.ExecuteNonQuery();
				conn.Close();
			}
		}

		//------------------------------------------------------------------------
		public static void UpdateInternalLabel(string custID, string sProdID, string sData, int Id)
		{
			// using(...) - dispose() and closes the connection upon exit
			using( SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)) )
			{
				//创建命令，设置它的属性
				SqlCommand cmd = new SqlCommand("UpdateInternalLabel",conn);
				cmd.CommandType = CommandType.StoredProcedure; // set the type to stored procedure
				// add the Parameters
				cmd.Parameters.Add("@CustID",SqlDbType.Char, 10).Value = custID;
				cmd.Parameters.Add("@ProdID",SqlDbType.Char,10).Value = sProdID;
				cmd.Parameters.Add("@Data",SqlDbType.NVarChar, 1024).Value = sData;
				cmd.Parameters.Add("@ID",SqlDbType.Int,4).Value = Id;
				//open the connection and execute the command
				conn.Open();
				cmd.ExecuteNonQuery();
				conn.Close();
			}
		}

		//------------------------------------------------------------------------
		public static void DeleteInternalLabel(int ID)
		{
			// using(...) - dispose() and closes the connection upon exit
			using( SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID))  )
			{
				//创建命令，设置它的属性
				SqlCommand cmd = new SqlCommand("InternalLabelDelete",conn);
				// Only the row ID is sent, so the delete is keyed by ID alone.
				cmd.CommandType = CommandType.StoredProcedure; // set the type to stored procedure
				// add the Parameters
				cmd.Parameters.Add("@ID",SqlDbType.Int,4).Value = ID;
				//open the connection and execute the command
				conn.Open();
				cmd.ExecuteNonQuery();
				conn.Close();
			}
		}
		#endregion
	}
}
