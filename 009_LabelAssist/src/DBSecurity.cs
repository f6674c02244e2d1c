/*
 * Provides static database helpers for checking logins, changing passwords and managing roles and
 * their permissions. Each method builds its own SqlConnection from
 * Global.DBConnectionString(Utility.GetSiteID), so the database it reaches depends on the site id
 * in the current session when it is called. Every call goes through a stored procedure with typed
 * parameters, and nothing is kept between calls. Permissions travel as Permission objects: the
 * write methods send each flag plus a combined mask, and GetRolePermission builds a Permission
 * again from the returned columns.
 */
namespace LabelAssist
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Collections;
    using Microsoft.ApplicationBlocks.Data;    //  SQLHelper

    /// <summary>
    /// Summary description for DBSecurity.
    /// </summary>
    public class DBSecurity
    {
        /// <summary>
        /// The constructor is private and its body is empty, so no instance is created, every
        /// member is static, and the argument is not stored.
        /// </summary>
        private DBSecurity(string sConnectionString)
        {
        }

        /// <summary>
        /// Returns a new connection, not yet opened, built from the current site's connection
        /// string; the caller has to open it and dispose of it.
        /// </summary>
        static private SqlConnection GetConnection(string connectionString)
        {
            SqlConnection conn = null;
            conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));
            return conn;
        }

        /// <summary>
        /// Runs CheckUserCredentials and turns its scalar result into the answer. When no row comes
        /// back, ExecuteScalar gives null, which Convert.ToBoolean maps to false. A database NULL
        /// throws InvalidCastException. A nonzero number gives true.
        /// </summary>
        static public bool ValidUser(string sUserName, string sPasswordd)
        {
            SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));
            SqlCommand command = new SqlCommand("CheckUserCredentials", conn);
            command.CommandType = CommandType.StoredProcedure;

            // Add Parameters to Command Parameters collection.
            SqlParameter paramName = new SqlParameter("@Username", SqlDbType.NVarChar, 50);
            paramName.Value = sUserName;
            command.Parameters.Add(paramName);

            SqlParameter paramPass = new SqlParameter("@Password", SqlDbType.NVarChar, 50);
            paramPass.Value = sPasswordd;
            command.Parameters.Add(paramPass);

            // The connection is opened only after both parameters are bound, and Close hands it
            // back to the pool once the scalar has been read.
            conn.Open();
            bool valid = Convert.ToBoolean(command.ExecuteScalar());
            conn.Close();

            return valid;
        }


        /// <summary>
        /// Uses the same scalar-to-bool pattern as ValidUser, but calls RoleExist with the role as
        /// an nvarchar(50) parameter; no row gives false.
        /// </summary>
        static public bool ValidRole(string sRole)
        {
            SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));
            SqlCommand command = new SqlCommand("RoleExist", conn);
            command.CommandType = CommandType.StoredProcedure;

            SqlParameter paramName = new SqlParameter("@Role", SqlDbType.NVarChar, 50);
            paramName.Value = sRole;
            command.Parameters.Add(paramName);

            conn.Open();
            bool valid = Convert.ToBoolean(command.ExecuteScalar());
            conn.Close();

            return valid;
        }

        /// <summary>
        /// The using block disposes of the connection even if ExecuteNonQuery throws, so the
        /// explicit Close only runs on the normal path.
        /// </summary>
        static public void ChangePasswordForLoggedOnUser(string username, string newPassword)
        {
            using (SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {
                SqlCommand command = new SqlCommand("ChangeUserPassword", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@Username", SqlDbType.NVarChar, 50).Value = username;
                command.Parameters.Add("@NewPassword", SqlDbType.NVarChar, 50).Value = newPassword;

                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
        }

        static public void CreateNewRole(string role, string description, Permission perm)
        {            
            using (SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {
                SqlCommand command = new SqlCommand("CreateNewRole", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@Rolename", SqlDbType.NVarChar, 32).Value = role;
                command.Parameters.Add("@Description", SqlDbType.NVarChar, 512).Value = description;
                command.Parameters.Add("@AddLabel", SqlDbType.Bit, 1).Value = perm.AddLabel;
                command.Parameters.Add("@AddCustomer", SqlDbType.Bit, 1).Value = perm.AddCustomer;
                command.Parameters.Add("@AddProduct", SqlDbType.Bit, 1).Value = perm.AddProduct;
                command.Parameters.Add("@Printing", SqlDbType.Bit, 1).Value = perm.Printing;
                command.Parameters.Add("@UpdateLabel", SqlDbType.Bit, 1).Value = perm.UpdateLabel;
                command.Parameters.Add("@UpdateProduct", SqlDbType.Bit, 1).Value = perm.UpdateProduct;
                command.Parameters.Add("@UpdateCustomer", SqlDbType.Bit, 1).Value = perm.UpdateCustomer;
                command.Parameters.Add("@LPSStatus", SqlDbType.Bit, 1).Value = perm.LPSStatus;
                // The mask is computed from perm at call time, so it matches the bit parameters
                // taken from the same object just above.
                command.Parameters.Add("@Permission", SqlDbType.Int, 4).Value = perm.GetMaskPermission();

                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Passes only the role name to the DeleteRole procedure, typed nvarchar(32) as in the
        /// other role writes.
        /// </summary>
        static public void DeleteRole(string role)
        {
            using (SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {
                SqlCommand command = new SqlCommand("DeleteRole", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@Rolename", SqlDbType.NVarChar, 32).Value = role;

                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
        }


        /// <summary>
        /// Sends exactly the same parameter set as CreateNewRole to a different procedure, so
        /// adding a permission flag means changing both methods in step.
        /// </summary>
        static public void UpdateRole(string role, string description, Permission perm)
        {
            using (SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {
                SqlCommand command = new SqlCommand("UpdateRole", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@Rolename", SqlDbType.NVarChar, 32).Value = role;
                command.Parameters.Add("@Description", SqlDbType.NVarChar, 512).Value = description;
                command.Parameters.Add("@AddLabel", SqlDbType.Bit, 1).Value = perm.AddLabel;
                command.Parameters.Add("@AddCustomer", SqlDbType.Bit, 1).Value = perm.AddCustomer;
                command.Parameters.Add("@AddProduct", SqlDbType.Bit, 1).Value = perm.AddProduct;
                command.Parameters.Add("@Printing", SqlDbType.Bit, 1).Value = perm.Printing;
                command.Parameters.Add("@UpdateLabel", SqlDbType.Bit, 1).Value = perm.UpdateLabel;
                command.Parameters.Add("@UpdateProduct", SqlDbType.Bit, 1).Value = perm.UpdateProduct;
                command.Parameters.Add("@UpdateCustomer", SqlDbType.Bit, 1).Value = perm.UpdateCustomer;
                command.Parameters.Add("@LPSStatus", SqlDbType.Bit, 1).Value = perm.LPSStatus;
                command.Parameters.Add("@Permission", SqlDbType.Int, 4).Value = perm.GetMaskPermission();

                conn.Open();
                command.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// Reads the RoleName column of every returned row into a string array, keeping result
        /// order; no rows gives an empty array. ToArray(typeof(string)) throws InvalidCastException
        /// if any value is not a string, such as DBNull.
        /// </summary>
        static public string[] GetAllRoles()
        {
            string[] roles;
            SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));
            SqlCommand command = new SqlCommand("GetAllRoles", conn);
            command.CommandType = CommandType.StoredProcedure;

            conn.Open();
            SqlDataReader reader = command.ExecuteReader();

            ArrayList arrRoles = new ArrayList();
            while (reader.Read())
                arrRoles.Add(reader["RoleName"]);

            reader.Close();
            roles = (string[])arrRoles.ToArray(typeof(string));

            conn.Close();
            return roles;
        }

        /// <summary>
        /// Fills a DataSet from ds_GetRoles through SqlHelper on an open connection. Because the
        /// DataSet is filled before the connection is disposed, callers can keep using it without a
        /// connection.
        /// </summary>
        static public DataSet DS_GetAllRoles()
        {
            DataSet ds = null;
            SqlConnection conn = GetConnection(Global.DBConnectionString(Utility.GetSiteID));

            conn.Open(); 
            ds = SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, "ds_GetRoles");
            if (conn != null) conn.Dispose();

            return ds;
        }

        static public string[] GetUserRoles(string username)
        {
            string[] roles;
            SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));
            SqlCommand command = new SqlCommand("GetRolesByUser", conn);
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.Add("@username", SqlDbType.NVarChar, 50).Value = username;
            conn.Open();
            SqlDataReader reader = command.ExecuteReader();
            ArrayList arrRoles = new ArrayList();
            while (reader.Read())
                arrRoles.Add(reader["RoleName"]);

            reader.Close();
            roles = (string[])arrRoles.ToArray(typeof(string));

            conn.Close();

            return roles;
        }

        /// <summary>
        /// Builds a Permission from the first row returned by GetRolePermission and ignores any
        /// further rows. When no row comes back it returns null, so callers must check for that.
        /// Each column goes through Convert.ToBoolean, so bit values and 0/1 both work, but DBNull
        /// throws.
        /// </summary>
        static public Permission GetRolePermission(string role)
        {
            Permission perm = null;
            SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID));

            SqlCommand command = new SqlCommand("GetRolePermission", conn);
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.Add("@RoleName", SqlDbType.NVarChar, 32).Value = role;
            conn.Open();
            SqlDataReader reader = command.ExecuteReader();
            if (reader.Read())
            {
                perm = new Permission();
                perm.AddCustomer = Convert.ToBoolean(reader["AddCustomer"]);
                perm.AddLabel = Convert.ToBoolean(reader["AddLabel"]);
                perm.AddProduct = Convert.ToBoolean(reader["AddProduct"]);
                perm.LPSStatus = Convert.ToBoolean(reader["LPSStatus"]);
                perm.Printing = Convert.ToBoolean(reader["Printing"]);
                perm.UpdateCustomer = Convert.ToBoolean(reader["UpdateCustomer"]);
                perm.UpdateLabel = Convert.ToBoolean(reader["UpdateLabel"]);
                perm.UpdateProduct = Convert.ToBoolean(reader["UpdateProduct"]);

                // IsAdmin is set only here, by an exact, case-sensitive match: a role named
                // "admin" still gets its stored flags, but IsAdmin keeps whatever default
                // Permission gives it.
                if (role.Equals("Admin"))
                    perm.IsAdmin = true;
            }

            reader.Close();
            conn.Close();

            return perm;
        }
    }
}
