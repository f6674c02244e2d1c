/*
 * Fetches the label list as a DataSet by opening a SQL Server connection and running the
 * getLabelList stored procedure through SqlHelper. The connection string is set once in the
 * constructor and shared by every call, and any failure yields null instead of an exception.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;

namespace SQLHelper
{
    public class SQLLabel
    {
        string Connection;

        public SQLLabel()
        {
            Connection = "server=dbserver.example;database=labelsdb;User ID=<user>;Password=<password>";
        }

        /// <summary>
        /// Returns an already opened connection, so the caller owns it and must dispose it.
        /// </summary>
        private SqlConnection GetConnection(string connectionString)
        {
            SqlConnection conn = new SqlConnection(Connection);
            conn.Open();
            return conn;
        }

        public DataSet GetLabels()
        {
            DataSet result = null;
            SqlConnection connection = null;
            try
            {
                try
                {
                    try
                    {
                        // If opening throws, the method returns null at once.
                        connection = GetConnection(Connection);
                    }
                    catch(Exception ex1)
                    {
                        return result;
                    }                  
                    result = SqlHelper.ExecuteDataset(connection, System.Data.CommandType.StoredProcedure, "getLabelList");                    
                }
                catch (Exception ex2)
                {
                    String errorMsg = "";
                    Exception innerEx = ex2;
                    while (innerEx != null)
                    {
                        errorMsg = errorMsg + innerEx.Message + Environment.NewLine + Environment.NewLine;
                        innerEx = innerEx.InnerException;
                    }
                }
            }
            finally
            {
                // Still null when opening threw, so there is nothing to dispose.
                if (connection != null)
                {
                    connection.Dispose();
                }
            }
            // Null if the stored procedure call threw, because result is only assigned when
            // ExecuteDataset succeeds.
            return result;
        }
    }
}
