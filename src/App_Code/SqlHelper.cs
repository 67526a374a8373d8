/*
 * Runs a SQL command on a connection the caller supplies and returns either a filled DataSet or
 * the affected-row count. Both public methods hand a callback to Execute, which builds the
 * command, attaches the parameters and invokes the callback while the connection is open.
 */
using System;
using System.Data;
using System.Data.SqlClient;
namespace CSDataAccess
{
    public class SqlHelper
    {
        public static DataSet ExecuteDataset(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            DataSet ds = new DataSet();
            // The lambda captures ds, so the adapter fills the same DataSet that is returned after
            // Execute has closed any connection it opened.
            Execute(connection, commandType, commandText, commandParameters, cmd => new SqlDataAdapter(cmd).Fill(ds));
            return ds;
        }
        public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            int rows = 0;
            // rows is set inside the callback; ExecuteNonQuery gives -1 when the statements report
            // no count, as under SET NOCOUNT ON.
            Execute(connection, commandType, commandText, commandParameters, cmd => rows = cmd.ExecuteNonQuery());
            return rows;
        }
        // Opens the connection when it is closed and closes it again after, so the caller's
        // connection is left as it was given.
        static void Execute(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] commandParameters, Action<SqlCommand> run)
        {
            bool mustClose = connection.State == ConnectionState.Closed;
            if (mustClose)
            {
                connection.Open();
            }
            try
            {
                using (SqlCommand cmd = new SqlCommand(commandText, connection))
                {
                    cmd.CommandType = commandType;
                    cmd.Parameters.AddRange(commandParameters);
                    run(cmd);
                    // Detaches the parameters from this command, since an SqlParameter can belong
                    // to only one parameter collection and the caller may pass the same objects to
                    // a later call.
                    cmd.Parameters.Clear();
                }
            }
            finally
            {
                if (mustClose)
                {
                    connection.Close();
                }
            }
        }
    }
}
