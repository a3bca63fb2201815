/*
 * Reads and writes rows of the Val table through the SQLite connection held by the base
 * Controller: it inserts and updates rows and runs queries filtered by group id and user id. Times
 * are converted with Tool.ToEpoch when written and are read back as a double through
 * Tool.FromEpoch. The query methods map result columns by position, so they depend on the table's
 * column order Id, GroupId, UserId, Value, Time. WeekSet builds on FromGroupAndUser and splits its
 * time-ordered rows into consecutive groups of five.
 */
using ShewhartControlChart.Database.Model;
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace ShewhartControlChart.Database.Controller
{
    public class ValController : Controller
    {
        public ValController(SQLiteConnection connection) : base(connection)
        {
        }

        /// <summary>
        /// Inserts the row without its Id and returns the rowid that SQLite assigned, read from the
        /// connection right after the insert; another insert on the same connection before that
        /// read would change the value returned.
        /// </summary>
        public long Add(Val val)
        {
            var command = new SQLiteCommand("INSERT INTO Val (GroupId, UserId, Value, Time) VALUES (@GroupId, @UserId, @Value, @Time)", Connection);
            command.Parameters.Add(new SQLiteParameter("@GroupId") { Value = val.GroupId });
            command.Parameters.Add(new SQLiteParameter("@UserId") { Value = val.UserId });
            command.Parameters.Add(new SQLiteParameter("@Value") { Value = val.Value });
            command.Parameters.Add(new SQLiteParameter("@Time") { Value = Tool.ToEpoch(val.Time) });
            command.ExecuteNonQuery();

            return Connection.LastInsertRowId;
        }

        /// <summary>
        /// Overwrites every column of the row whose Id equals val.Id; if no row matches, nothing
        /// changes and no error is raised.
        /// </summary>
        public void Update(Val val)
        {
            SQLiteCommand command = new SQLiteCommand("UPDATE Val SET GroupId = @GroupId, UserId = @UserId, Value = @Value, Time = @Time WHERE Id = @Id", Connection);
            command.Parameters.Add(new SQLiteParameter("@GroupId") { Value = val.GroupId });
            command.Parameters.Add(new SQLiteParameter("@UserId") { Value = val.UserId });
            command.Parameters.Add(new SQLiteParameter("@Value") { Value = val.Value });
            command.Parameters.Add(new SQLiteParameter("@Time") { Value = Tool.ToEpoch(val.Time) });
            command.Parameters.Add(new SQLiteParameter("@Id") { Value = val.Id });
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns every row for the pair, oldest first, or an empty list when none match.
        /// </summary>
        public List<Val> FromGroupAndUser(long groupId, long userId)
        {
            using SQLiteCommand command = new SQLiteCommand("SELECT * FROM Val WHERE GroupId = @GroupId AND UserId = @UserId ORDER BY Time", Connection);
            command.Parameters.Add(new SQLiteParameter("@GroupId") { Value = groupId });
            command.Parameters.Add(new SQLiteParameter("@UserId") { Value = userId });
            using SQLiteDataReader reader = command.ExecuteReader();

            List<Val> vals = new List<Val>();
            while (reader.Read())
            {
                vals.Add(new Val()
                {
                    Id = reader.GetInt64(0),
                    GroupId = reader.GetInt64(1),
                    UserId = reader.GetInt64(2),
                    Value = reader.GetDouble(3),
                    Time = Tool.FromEpoch(reader.GetDouble(4))
                    
                });
            }

            return vals;
        }



        /// <summary>
        /// COUNT(*) comes back as a 64-bit value, and Convert.ToInt32 throws OverflowException if
        /// the count exceeds the int range.
        /// </summary>
        public int GetCountMeasures(long groupId, long userId)
        {
            SQLiteCommand command = new SQLiteCommand("SELECT COUNT(*) FROM Val WHERE GroupId = @GroupId AND UserId = @UserId", Connection);
            command.Parameters.Add(new SQLiteParameter("@GroupId") { Value = groupId });
            command.Parameters.Add(new SQLiteParameter("@UserId") { Value = userId });

            return Convert.ToInt32(command.ExecuteScalar());
        }

        /// <summary>
        /// Returns the latest limit rows newest first, so a caller that needs chronological order
        /// must reverse the list; SQLite treats a negative limit as no limit.
        /// </summary>
        public List<Val> GetNValues(long groupId, long userId, int limit)
        {
            using SQLiteCommand command = new SQLiteCommand("SELECT * FROM Val WHERE GroupId = @GroupId AND UserId = @UserId ORDER BY Time DESC LIMIT @Limit", Connection);
            command.Parameters.Add(new SQLiteParameter("@GroupId") { Value = groupId });
            command.Parameters.Add(new SQLiteParameter("@UserId") { Value = userId });
            command.Parameters.Add(new SQLiteParameter("@Limit") { Value = limit });
            using SQLiteDataReader reader = command.ExecuteReader();

            List<Val> vals = new List<Val>();
            while (reader.Read())
            {
                vals.Add(new Val()
                {
                    Id = reader.GetInt64(0),
                    GroupId = reader.GetInt64(1),
                    UserId = reader.GetInt64(2),
                    Value = reader.GetDouble(3),
                    Time = Tool.FromEpoch(reader.GetDouble(4))

                });
            }

            return vals;
        }

        public List<List<Val>> WeekSet(long groupId, long userId)
        {
            List<Val> vals = FromGroupAndUser(groupId, userId);

            // When there are no rows at all, the method returns null rather than an empty list, so
            // callers must check for null.
            if (vals.Count == 0)
            {
                return null;
            }

            List<List<Val>> validMeasures = new List<List<Val>>();
            List<Val> temp = new List<Val>();

            for (int i = 0; i < vals.Count; i++)
            {
                temp.Add(vals[i]);

                // Every fifth value closes a group. For example, 12 rows give rows 1–5 and rows
                // 6–10, and rows 11–12 stay in temp and are dropped. Fewer than five rows give an
                // empty list.
                if (temp.Count % 5 == 0 && temp.Count != 0)
                {
                    validMeasures.Add(temp);
                    temp = new List<Val>();
                }
            }
            return validMeasures;
        }

        /// <summary>
        /// Matches on exact equality with the stored epoch value, so date must convert to exactly
        /// that value; only the first matching row is returned, or null when none matches.
        /// </summary>
        public Val FromGroupUserTime(long groupId, long userId, DateTime date)
        {
            using SQLiteCommand command = new SQLiteCommand("SELECT * FROM Val WHERE GroupId = @GroupId AND UserId = @UserId AND Time = @Time", Connection);
            command.Parameters.Add(new SQLiteParameter("@GroupId") { Value = groupId });
            command.Parameters.Add(new SQLiteParameter("@UserId") { Value = userId });
            command.Parameters.Add(new SQLiteParameter("@Time") { Value = Tool.ToEpoch(date) });
            using SQLiteDataReader reader = command.ExecuteReader();

            if (!reader.Read())
            {
                return null;
            }

            return new Val()
            {
                Id = reader.GetInt64(0),
                GroupId = reader.GetInt64(1),
                UserId = reader.GetInt64(2),
                Value = reader.GetDouble(3),
                Time = Tool.FromEpoch(reader.GetDouble(4))
            };
        }
    }
}
