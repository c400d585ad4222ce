/*
 * Reads and rewrites rows of session_managerment_table through the connection held in the shared
 * DatabaseConnection field. Every method checks that connection first: a null field returns 0, and
 * a Closed connection is closed, the field is set to null and 0 is returned, so the later calls in
 * this class also return 0. Each method returns a row count: rows updated, or rows copied into the
 * caller's object or list. A MySqlException is passed to printfDatabaseErrorDiary and reported as
 * 0. Session IDs are compared with "binary", so they match only when case and bytes are identical.
 */
using System.Data;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Collections.Generic;

public partial class DatabaseOperationClass
{
    //SessionManagerment Table
    public int modifySessionManagermentData(string session_id, SessionManagerment session_managerment_struct_data)
    {
        // Rows changed by the update; this stays 0 when nothing runs or the command fails.
        int executeSqlCount = 0;

        if (DatabaseConnection == null)
            return executeSqlCount;

        // The closed connection is discarded, so each later call returns 0 through the null check
        // above.
        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return executeSqlCount;
        }
        // A null key or a null record returns 0 without running any SQL.
        if ((session_id != null) && (session_managerment_struct_data != null))
        {
            try
            {
                // The row is found by @KeySessionID, the old id, while @SessionID is the new
                // value, so one call can move a session to another id. Because of "binary", a key
                // of "abc" does not match a stored "ABC".
                string CommandText = "update session_managerment_table set session_id = @SessionID, user_name = @UserName," +
                    " user_right = @UserRight, token = @Token, group_name = @GroupName, acc_name = @AccName" +
                    " where binary session_id = @KeySessionID";
                //=========== Set Content in Every Parameter ===========
                MySqlDbType SessionIDType = MySqlDbType.VarChar;
                // Parameter sizes: 64 for session ids and tokens, 50 for the name and right
                // fields.
                int SessionIDSize = 64;
                MySqlDbType UserNameType = MySqlDbType.VarChar;
                int UserNameSize = 50;
                MySqlDbType UserRightType = MySqlDbType.VarChar;
                int UserRightSize = 50;
                MySqlDbType TokenType = MySqlDbType.VarChar;
                int TokenSize = 64;
                MySqlDbType GroupNameType = MySqlDbType.VarChar;
                int GroupNameSize = 50;
                MySqlDbType AccNameType = MySqlDbType.VarChar;
                int AccNameSize = 50;

                MySqlDbType KeySessionIDType = MySqlDbType.VarChar;
                int KeySessionIDSize = 64;

                //=========== Set MysqlCommand ===========
                MySqlCommand MysqlCommandExecute = new MySqlCommand(CommandText, DatabaseConnection);

                //=========== Add Parameter to MysqlCommand ===========
                MysqlCommandExecute.Parameters.Add("@SessionID", SessionIDType, SessionIDSize).Value = session_managerment_struct_data.SessionID;
                MysqlCommandExecute.Parameters.Add("@UserName", UserNameType, UserNameSize).Value = session_managerment_struct_data.UserName;
                MysqlCommandExecute.Parameters.Add("@UserRight", UserRightType, UserRightSize).Value = session_managerment_struct_data.UserRight;
                MysqlCommandExecute.Parameters.Add("@Token", TokenType, TokenSize).Value = session_managerment_struct_data.Token;
                MysqlCommandExecute.Parameters.Add("@GroupName", GroupNameType, GroupNameSize).Value = session_managerment_struct_data.GroupName;
                MysqlCommandExecute.Parameters.Add("@AccName", AccNameType, AccNameSize).Value = session_managerment_struct_data.AccName;

                // The old id selects the row and is kept apart from the new values bound above.
                MysqlCommandExecute.Parameters.Add("@KeySessionID", KeySessionIDType, KeySessionIDSize).Value = session_id;

                // ExecuteNonQuery gives the count that MySQL reports for the update, which is 0
                // when no row has the key.
                executeSqlCount = MysqlCommandExecute.ExecuteNonQuery();
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                // A failed update also returns 0, so callers cannot tell it apart from a key that
                // matched no row.
                executeSqlCount = 0;
            }
        }
        return executeSqlCount;
    }
    /// <summary>
    /// Copies one session row into the caller's record, which must already exist because only its
    /// properties are assigned. Returns 1 when the row is found, otherwise 0, and a record that is
    /// not found stays unchanged.
    /// </summary>
    public int querySessionManagermentData(string session_id, ref SessionManagerment session_managerment_struct_data)
    {
        int executeSqlCount = 0;

        if (DatabaseConnection == null)
            return executeSqlCount;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return executeSqlCount;
        }
        if (session_id != null)
        {
            try
            {
                string CommandText = "select session_id, user_name, user_right, token, group_name, acc_name" +
                    " from session_managerment_table where binary session_id = @SessionID";

                //=========== Set Content in Every Parameter ===========
                MySqlDbType SessionIDType = MySqlDbType.VarChar;
                int sessionIDSize = 64;

                //=========== Set MysqlCommand ===========
                MySqlCommand MysqlCommandExecute = new MySqlCommand(CommandText, DatabaseConnection);

                //=========== Add Parameter to MysqlCommand ===========
                MysqlCommandExecute.Parameters.Add("@SessionID", SessionIDType, sessionIDSize).Value = session_id;

                using (MySqlDataReader MysqlDataReaderObj = MysqlCommandExecute.ExecuteReader())
                {
                // Only the first matching row is read, and any later row with the same id is
                // ignored.
                if (MysqlDataReaderObj.Read())
                {
                    // Columns are read by position, in the order of the select list above.
                    session_managerment_struct_data.SessionID = MysqlDataReaderObj.GetString(0);
                    session_managerment_struct_data.UserName = MysqlDataReaderObj.GetString(1);
                    session_managerment_struct_data.UserRight = MysqlDataReaderObj.GetString(2);
                    session_managerment_struct_data.Token = MysqlDataReaderObj.GetString(3);
                    session_managerment_struct_data.GroupName = MysqlDataReaderObj.GetString(4);
                    session_managerment_struct_data.AccName = MysqlDataReaderObj.GetString(5);
                    executeSqlCount++;
                }
                MysqlDataReaderObj.Close();
                }
            }
            catch (MySqlException e)
            {
                printfDatabaseErrorDiary(e.ToString());
                executeSqlCount = 0;
            }
        }
        return executeSqlCount;
    }
    /// <summary>
    /// Loads every session row into the caller's list and returns how many were added.
    /// </summary>
    public int querySessionManagermentData(ref List<SessionManagerment> session_managerment_struct_data_list)
    {
        int executeSqlCount = 0;
        SessionManagerment session_managerment_struct_data = null;

        if (DatabaseConnection == null)
            return executeSqlCount;

        if (DatabaseConnection.State == ConnectionState.Closed)
        {
            DatabaseConnection.Close();
            DatabaseConnection = null;
            return executeSqlCount;
        }

        string CommandText = "select session_id, user_name, user_right, token, group_name, acc_name" +
            " from session_managerment_table";

        //=========== Set MysqlCommand ===========
        MySqlCommand MysqlCommandExecute = new MySqlCommand(CommandText, DatabaseConnection);

        try
        {
            // The list is emptied before reading, so it must not be null. If reading fails part
            // way, the list keeps the rows added before the error while the method returns 0.
            session_managerment_struct_data_list.Clear();
            using (MySqlDataReader MysqlDataReaderObj = MysqlCommandExecute.ExecuteReader())
            {
            while (MysqlDataReaderObj.Read())
            {
                // A new record for each row keeps the list entries independent of one another.
                session_managerment_struct_data = new SessionManagerment();
                session_managerment_struct_data.SessionID = MysqlDataReaderObj.GetString(0);
                session_managerment_struct_data.UserName = MysqlDataReaderObj.GetString(1);
                session_managerment_struct_data.UserRight = MysqlDataReaderObj.GetString(2);
                session_managerment_struct_data.Token = MysqlDataReaderObj.GetString(3);
                session_managerment_struct_data.GroupName = MysqlDataReaderObj.GetString(4);
                session_managerment_struct_data.AccName = MysqlDataReaderObj.GetString(5);
                session_managerment_struct_data_list.Add(session_managerment_struct_data);
                executeSqlCount++;
            }
            MysqlDataReaderObj.Close();
            }
        }
        catch (MySqlException e)
        {
            printfDatabaseErrorDiary(e.ToString());
            executeSqlCount = 0;
        }
        return executeSqlCount;
    }
}
