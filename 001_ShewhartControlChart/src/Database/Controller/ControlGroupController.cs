/*
 * Maps ControlGroup objects to and from rows of the ControlGroup table, using the connection held
 * by the Controller base class. Add and Update bind every model field to a named parameter and
 * convert MeasTime to an epoch number through Tool.ToEpoch. GetAll reverses this: it reads each
 * column by ordinal and converts the time back with Tool.FromEpoch. Only Add accepts an optional
 * transaction. Add returns the new rowid, and Update and Delete return the affected-row count.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.Database.Controller
{
    public class ControlGroupController : Controller
    {
        public ControlGroupController(SQLiteConnection connection) : base(connection)
        {
        }

        /// <summary>
        /// Passing null for transaction, which is the default, runs the insert outside any explicit
        /// transaction. Passing one lets the insert be committed or rolled back together with the
        /// caller's other commands, such as FirstSet rows for this group.
        /// </summary>
        public long Add(ControlGroup group, SQLiteTransaction transaction = null)
        {
            var command = new SQLiteCommand(
                "INSERT INTO ControlGroup (DeviceId, SourceId, Name, Units, MeasTime, " + 
                                          "UserId, ResultMeasure, FirstMeasure, SecondMeasure, ThirdMeasure, FourthMeasure, FifthMeasure) " +
                "VALUES (@DeviceId, @SourceId, @Name, @Units, @MeasTime, " + 
                        "@UserId, @ResultMeasure, @FirstMeasure, @SecondMeasure, @ThirdMeasure, @FourthMeasure, @FifthMeasure)",
                Connection, transaction);
            command.Parameters.Add(new SQLiteParameter("@DeviceId") { Value = group.DeviceId });
            command.Parameters.Add(new SQLiteParameter("@SourceId") { Value = group.SourceId });
            command.Parameters.Add(new SQLiteParameter("@Name") { Value = group.Name });
            command.Parameters.Add(new SQLiteParameter("@Units") { Value = group.Units });
            // MeasTime is stored as the value Tool.ToEpoch returns, and GetAll reads that column
            // back with GetDouble and Tool.FromEpoch, so the two conversions must stay inverse to
            // each other.
            command.Parameters.Add(new SQLiteParameter("@MeasTime") { Value = Tool.ToEpoch(group.MeasTime) });
            command.Parameters.Add(new SQLiteParameter("@UserId") { Value = group.UserId });
            command.Parameters.Add(new SQLiteParameter("@ResultMeasure") { Value = group.ResultMeasure });
            command.Parameters.Add(new SQLiteParameter("@FirstMeasure") { Value = group.FirstMeasure });
            command.Parameters.Add(new SQLiteParameter("@SecondMeasure") { Value = group.SecondMeasure });
            command.Parameters.Add(new SQLiteParameter("@ThirdMeasure") { Value = group.ThirdMeasure });
            command.Parameters.Add(new SQLiteParameter("@FourthMeasure") { Value = group.FourthMeasure });
            command.Parameters.Add(new SQLiteParameter("@FifthMeasure") { Value = group.FifthMeasure });
            command.ExecuteNonQuery();
            // LastInsertRowId belongs to the connection, not the command, so it is read right
            // after ExecuteNonQuery. An insert issued on the same connection in between would
            // change it.
            return Connection.LastInsertRowId;
        }

        public List<ControlGroup> GetAll()
        {
            // SELECT * combined with the ordinal reads below ties this method to the table's
            // column order: Id, DeviceId, SourceId, Name, Units, MeasTime, UserId, ResultMeasure,
            // then the five measures. Reordering columns would shift values into the wrong
            // properties.
            using var command = new SQLiteCommand("SELECT * FROM ControlGroup", Connection);
            using var reader = command.ExecuteReader();
            var groups = new List<ControlGroup>();
            while (reader.Read())
            {
                // Name and Units use the as-string cast, so a NULL column becomes a null property
                // instead of raising an exception.
                groups.Add(new ControlGroup
                {
                    Id = reader.GetInt64(0),
                    DeviceId = reader.GetInt64(1),
                    SourceId = reader.GetInt64(2),
                    Name = reader[3] as string,
                    Units = reader[4] as string,
                    MeasTime = Tool.FromEpoch(reader.GetDouble(5)),
                    UserId = reader.GetInt64(6),
                    ResultMeasure = reader.GetDouble(7),
                    FirstMeasure = reader.GetDouble(8),
                    SecondMeasure = reader.GetDouble(9),
                    ThirdMeasure = reader.GetDouble(10),
                    FourthMeasure = reader.GetDouble(11),
                    FifthMeasure = reader.GetDouble(12)
                });
            }

            return groups;
        }

        /// <summary>
        /// Rewrites every column except Id for the row whose Id equals group.Id. It returns the
        /// affected-row count, which is 0 when no row has that Id.
        /// </summary>
        public int Update(ControlGroup group)
        {
            var command = new SQLiteCommand(
                "UPDATE ControlGroup " +
                "SET DeviceId = @DeviceId, SourceId = @SourceId, Name = @Name," +
                    " Units = @Units, MeasTime = @MeasTime, UserId = @UserId," +
                    "ResultMeasure = @ResultMeasure, FirstMeasure = @FirstMeasure, SecondMeasure = @SecondMeasure, " + 
                    "ThirdMeasure = @ThirdMeasure, FourthMeasure = @FourthMeasure, FifthMeasure = @FifthMeasure" +
                    " WHERE Id = @Id",
                Connection);
            command.Parameters.Add(new SQLiteParameter("@DeviceId") { Value = group.DeviceId });
            command.Parameters.Add(new SQLiteParameter("@SourceId") { Value = group.SourceId });
            command.Parameters.Add(new SQLiteParameter("@Name") { Value = group.Name });
            command.Parameters.Add(new SQLiteParameter("@Units") { Value = group.Units });
            command.Parameters.Add(new SQLiteParameter("@MeasTime") { Value = Tool.ToEpoch(group.MeasTime) });
            command.Parameters.Add(new SQLiteParameter("@UserId") { Value = group.UserId });
            command.Parameters.Add(new SQLiteParameter("@ResultMeasure") { Value = group.ResultMeasure });
            command.Parameters.Add(new SQLiteParameter("@FirstMeasure") { Value = group.FirstMeasure });
            command.Parameters.Add(new SQLiteParameter("@SecondMeasure") { Value = group.SecondMeasure });
            command.Parameters.Add(new SQLiteParameter("@ThirdMeasure") { Value = group.ThirdMeasure });
            command.Parameters.Add(new SQLiteParameter("@FourthMeasure") { Value = group.FourthMeasure });
            command.Parameters.Add(new SQLiteParameter("@FifthMeasure") { Value = group.FifthMeasure });
            command.Parameters.Add(new SQLiteParameter("@Id") { Value = group.Id });
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Only group.Id is used, and the other fields of the argument are ignored. Returns the
        /// number of rows removed, or 0 if none matched.
        /// </summary>
        public int Delete(ControlGroup group)
        {
            var command = new SQLiteCommand("DELETE FROM ControlGroup " +
                                            " WHERE Id = @Id", Connection);
            command.Parameters.Add(new SQLiteParameter("@Id") { Value = group.Id });
            return command.ExecuteNonQuery();
        }
    }
}
