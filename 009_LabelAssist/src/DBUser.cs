/*
 * Static methods that read and write users and their roles through stored procedures. Each call
 * opens its own SqlConnection for the current site (Global.DBConnectionString(Utility.GetSiteID)),
 * and the using block disposes it when the call ends. The methods share no state and need no call
 * order. Create and update of a user both go through SaveUser, and create and update of a role
 * both go through SaveUserRole, so each pair sends the same parameters and differs only in the
 * procedure name.
 */
namespace LabelAssist
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using Microsoft.ApplicationBlocks.Data;    //  SQLHelper

    /// <summary>
    /// Database User class: the users and their roles (Users page, SecurityManager, AsyncTaskHandler).
    /// </summary>
    public class DBUser
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated, since every member is
        /// static.
        /// </summary>
        private DBUser() { }

        /// <summary>
        /// Fills the caller's firstName and lastName from the first row that GetUserNames returns.
        /// </summary>
        static public void GetUserNames(string userName, ref string firstName, ref string lastName)
        {
            using (SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {
                SqlCommand command = new SqlCommand("GetUserNames", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@UserName", SqlDbType.NVarChar, 50).Value = userName;

                conn.Open();
                SqlDataReader reader = command.ExecuteReader();
                // Only the first row is read. When no row comes back, the ref arguments keep
                // whatever values the caller passed in.
                if (reader.Read())
                {
                    // A NULL column gives an empty string, because DBNull.ToString returns
                    // String.Empty.
                    firstName = reader["FirstName"].ToString();
                    lastName = reader["LastName"].ToString();
                }
                reader.Close();
            }
        }

        static public bool ValidUser(string userName)
        {
            using (SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {
                SqlCommand command = new SqlCommand("UserExist", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@UserName", SqlDbType.NVarChar, 50).Value = userName;

                conn.Open();
                // ExecuteScalar gives the first column of the first row, or null when there is no
                // row. Convert.ToBoolean turns null into false and a number into true when it is
                // non-zero.
                return Convert.ToBoolean(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Returns every result set of ds_GetUsers as a DataSet. The DataSet is filled before the
        /// connection is disposed, so it stays usable after the method returns.
        /// </summary>
        static public DataSet DS_GetUsers()
        {
            using (SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {
                conn.Open();
                return SqlHelper.ExecuteDataset(conn, CommandType.StoredProcedure, "ds_GetUsers");
            }
        }

        static public void CreateNewUser(string userName, string firstName, string lastName, string occupation, string password, string email, bool approved)
        {
            SaveUser("CreateNewUser", userName, firstName, lastName, occupation, password, email, approved);
        }

        static public void UpdateUser(string userName, string firstName, string lastName, string occupation, string password, string email, bool approved)
        {
            SaveUser("UpdateUser", userName, firstName, lastName, occupation, password, email, approved);
        }

        /// <summary>
        /// Both CreateNewUser and UpdateUser send these same seven parameters, so a parameter added
        /// or resized here changes both procedures.
        /// </summary>
        static private void SaveUser(string procedure, string userName, string firstName, string lastName, string occupation, string password, string email, bool approved)
        {
            using (SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {
                SqlCommand command = new SqlCommand(procedure, conn);
                command.CommandType = CommandType.StoredProcedure;
                // With Size set to 50, a longer input string is cut to 50 characters before it is
                // sent instead of raising an error. The same holds for the other sized parameters,
                // such as 100 for Email.
                command.Parameters.Add("@UserName", SqlDbType.NVarChar, 50).Value = userName;
                command.Parameters.Add("@FirstName", SqlDbType.NVarChar, 50).Value = firstName;
                command.Parameters.Add("@LastName", SqlDbType.NVarChar, 50).Value = lastName;
                command.Parameters.Add("@Occupation", SqlDbType.NVarChar, 50).Value = occupation;
                command.Parameters.Add("@Password", SqlDbType.NVarChar, 50).Value = password;
                command.Parameters.Add("@Email", SqlDbType.NVarChar, 100).Value = email;
                command.Parameters.Add("@Approved", SqlDbType.Bit, 1).Value = approved;

                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        static public void DeleteUser(string userName)
        {
            using (SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {
                SqlCommand command = new SqlCommand("DeleteUser", conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@UserName", SqlDbType.NVarChar, 50).Value = userName;

                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Like SaveUser, the create and update role methods differ only in the procedure name they
        /// pass to SaveUserRole.
        /// </summary>
        static public void CreateNewUserRole(string userName, string roleName)
        {
            SaveUserRole("CreateNewUserRole", userName, roleName);
        }

        static public void UpdateUserRole(string userName, string roleName)
        {
            SaveUserRole("UpdateUserRole", userName, roleName);
        }

        static private void SaveUserRole(string procedure, string userName, string roleName)
        {
            using (SqlConnection conn = new SqlConnection(Global.DBConnectionString(Utility.GetSiteID)))
            {
                SqlCommand command = new SqlCommand(procedure, conn);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@UserName", SqlDbType.NVarChar, 50).Value = userName;
                // The role name is capped at 32 characters, unlike the 50 used for user fields, so
                // a longer name is cut to 32.
                command.Parameters.Add("@RoleName", SqlDbType.NVarChar, 32).Value = roleName;

                conn.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
