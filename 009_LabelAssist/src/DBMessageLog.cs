/*
 * Writes message-log entries through the AddMsgLog stored procedure and reads them back by type
 * through ds_GetAllLog, each call making its own connection from Global.DBConnectionString for the
 * current site ID. CreateMessageLog turns the procedure's scalar result into a bool, while
 * DS_GetMsgLog returns the filled DataSet.
 */
using System;
using System.Data;
using Microsoft.ApplicationBlocks.Data;  // need to use SqlHelper.cs
using System.Data.SqlClient;

namespace LabelAssist
{
	public class DBMessageLog
	{
		private DBMessageLog(){}

		//------------------------------------------------------------------------
		private static SqlConnection GetConnection(string connectionString)
		{
			SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));	
			conn.Open();
			return conn;
		}

		#region "Message log function"
		//------------------------------------------------------------------------
		public static bool CreateMessageLog(MessageLog msgLog)
		{
			SqlConnection objConn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));
			SqlCommand objCmd  = new SqlCommand("AddMsgLog", objConn);
			objCmd.CommandType = CommandType.StoredProcedure;

			SqlParameter param;

			param = new SqlParameter("@Module", SqlDbType.Char, 4);
			param.Value = msgLog.Module;
			objCmd.Parameters.Add(param);

			param = new SqlParameter("@MsgType",SqlDbType.Char,1);
			// The enum goes as its numeric text, so a LogType whose value is 2 is sent as "2" in
			// the one-character field.
			param.Value = ((int)msgLog.LogType).ToString();
			objCmd.Parameters.Add(param);

			param = new SqlParameter("@UserName",SqlDbType.NVarChar,50);
			param.Value = msgLog.UserName;
			objCmd.Parameters.Add(param);

			param = new SqlParameter("@ServerName",SqlDbType.NVarChar,50);
			param.Value = msgLog.ServerName;
			objCmd.Parameters.Add(param);

			param = new SqlParameter("@UserAgent",SqlDbType.NVarChar,100);
			param.Value = msgLog.UserAgent;
			objCmd.Parameters.Add(param);

			param = new SqlParameter("@MachineDNS",SqlDbType.NVarChar,32);
			param.Value = msgLog.UserMachineDNS;
			objCmd.Parameters.Add(param);

			param = new SqlParameter("@UserIP",SqlDbType.NVarChar,32);
			param.Value = msgLog.UserIP;
			objCmd.Parameters.Add(param);

			param = new SqlParameter("@Auth",SqlDbType.NVarChar,10);
			param.Value = msgLog.Authentication;
			objCmd.Parameters.Add(param);

			param = new SqlParameter("@Msg",SqlDbType.NVarChar,1000);
			param.Value = msgLog.Message;
			objCmd.Parameters.Add(param);

			objConn.Open();
			// The first value the procedure returns decides the result; a null scalar converts to
			// 0 here, so the method then returns false.
			int i = Convert.ToInt32(objCmd.ExecuteScalar());
			objConn.Close();

			bool result;
			// Only a positive value counts as success; zero or a negative value returns false.
			if(i>0)
				result = true;
			else
				result = false;
			return result;
		}

		//------------------------------------------------------------------------
		public static DataSet DS_GetMsgLog(int iType)
		{
			DataSet ds = null;
			// The using block disposes the opened connection once SqlHelper has filled the
			// DataSet, and the returned DataSet stays usable without that connection.
			using( SqlConnection conn = GetConnection(Global.DBConnectionString(Utility.GetSiteID)) )
			{
				SqlParameter cmdParam = new SqlParameter("@MsgType",SqlDbType.Int, 4);
				cmdParam.Value = iType;
				ds = SqlHelper.ExecuteDataset(conn,
					CommandType.StoredProcedure, "ds_GetAllLog", cmdParam);
			}

			return ds;
		}
		//------------------------------------------------------------------------
		#endregion
	}
}
