/*
 * Manages User rows on the shared connection while keeping the password out of the User model. The
 * password enters only as a separate argument to Add, UpdatePass and Login, and Login compares it
 * inside the SQL. Every reader maps columns by ordinal and skips ordinal 2, so no returned User
 * carries the password. Role is stored as its integer enum value. Deleted is a flag column that
 * Update can set, which differs from Delete, which removes the row.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.Database.Controller
{
    public class UserController : Controller
    {
        public UserController(SQLiteConnection connection) : base(connection)
        {
        }

        /// <summary>
        /// The password arrives separately from the User object and is written exactly as passed;
        /// this method does not transform it.
        /// </summary>
        public long Add(User user, string pass)
        {
            var command = new SQLiteCommand("INSERT INTO User (Login, Pass, Role, FirstName," +
                                            " LastName, Patronymic, Deleted) VALUES" +
                                            " (@Login, @Pass, @Role, @FirstName, @LastName, @Patronymic, @Deleted)", Connection);
            command.Parameters.Add(new SQLiteParameter("@Login") { Value = user.Login });
            command.Parameters.Add(new SQLiteParameter("@Pass") { Value = pass });
            command.Parameters.Add(new SQLiteParameter("@Role") { Value = (int)user.Role });
            command.Parameters.Add(new SQLiteParameter("@FirstName") { Value = user.FirstName });
            command.Parameters.Add(new SQLiteParameter("@LastName") { Value = user.LastName });
            command.Parameters.Add(new SQLiteParameter("@Patronymic") { Value = user.Patronymic });
            command.Parameters.Add(new SQLiteParameter("@Deleted") { Value = user.Deleted });
            command.ExecuteNonQuery();
            return Connection.LastInsertRowId;
        }
        /// <summary>
        /// Pass is not in the SET list, so updating a user leaves the stored password unchanged,
        /// and UpdatePass is the only method here that changes it. Returns the affected-row count,
        /// which is 0 for an unknown Id.
        /// </summary>
        public int Update(User user)
        {
            var command = new SQLiteCommand(
                "UPDATE User " +
                "SET Login = @Login, Role = @Role, " +
                "FirstName = @FirstName, LastName = @LastName, " +
                "Patronymic = @Patronymic, Deleted = @Deleted " +
                "WHERE Id = @Id", Connection);
            command.Parameters.Add(new SQLiteParameter("@Login") { Value = user.Login });
            command.Parameters.Add(new SQLiteParameter("@Role") { Value = (int)user.Role });
            command.Parameters.Add(new SQLiteParameter("@FirstName") { Value = user.FirstName });
            command.Parameters.Add(new SQLiteParameter("@LastName") { Value = user.LastName });
            command.Parameters.Add(new SQLiteParameter("@Patronymic") { Value = user.Patronymic });
            command.Parameters.Add(new SQLiteParameter("@Deleted") { Value = user.Deleted });
            command.Parameters.Add(new SQLiteParameter("@Id") { Value = user.Id });
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Removes the row outright, unlike setting Deleted through Update. Returns the number of
        /// rows removed.
        /// </summary>
        public int Delete(User user)
        {
            var command = new SQLiteCommand("DELETE FROM User " +
                                            " WHERE Id = @Id", Connection);
            command.Parameters.Add(new SQLiteParameter("@Id") { Value = user.Id });
            return command.ExecuteNonQuery();
        }
        /// <summary>
        /// Changes only the Pass column of the row with userId and returns the affected-row count,
        /// which is 0 for an unknown id.
        /// </summary>
        public int UpdatePass(long userId, string pass)
        {
            var command = new SQLiteCommand("UPDATE User SET " +
                                            "Pass = @Pass WHERE Id = @Id", Connection);
            command.Parameters.Add(new SQLiteParameter("@Pass") { Value = pass });
            command.Parameters.Add(new SQLiteParameter("@Id") { Value = userId });
            return command.ExecuteNonQuery();
        }
        /// <summary>
        /// Ordinal 2 is never read, so the Pass column does not reach the returned objects. Role is
        /// cast from the integer at ordinal 3 and Deleted is read with GetBoolean from ordinal 7.
        /// </summary>
        public List<User> GetAll()
        {
            using var command = new SQLiteCommand("SELECT * FROM User", Connection);
            using var reader = command.ExecuteReader();
            var users = new List<User>();
            while (reader.Read())
            {
                users.Add(new User
                {
                    Id = reader.GetInt64(0),
                    Login = reader[1] as string,
                    Role = (Role)reader.GetInt32(3),
                    FirstName = reader[4] as string,
                    LastName = reader[5] as string,
                    Patronymic = reader[6] as string,
                    Deleted = reader.GetBoolean(7)
                });
            }

            return users;
        }

        /// <summary>
        /// Matches login and pass exactly as stored, with the comparison done in SQL. Returns the
        /// first matching row, or null when the pair matches nothing. The Deleted flag is returned
        /// on the User rather than used as a filter.
        /// </summary>
        public User Login(string login, string pass)
        {
            using var command = new SQLiteCommand("SELECT * FROM User WHERE Login = @Login AND Pass = @Pass;", Connection);
            command.Parameters.Add(new SQLiteParameter("@Login") { Value = login });
            command.Parameters.Add(new SQLiteParameter("@Pass") { Value = pass });
            using var reader = command.ExecuteReader();
            if (reader.Read())
            {
                return new User
                {
                    Id = reader.GetInt64(0),
                    Login = reader[1] as string,
                    Role = (Role)reader.GetInt32(3),
                    FirstName = reader[4] as string,
                    LastName = reader[5] as string,
                    Patronymic = reader[6] as string,
                    Deleted = reader.GetBoolean(7)
                };
            }
            return null;
        }

        /// <summary>
        /// Returns the user with the given Id using the same mapping as GetAll, or null when no
        /// such row exists.
        /// </summary>
        public User Get(long userId)
        {
            using var command = new SQLiteCommand("SELECT * FROM User WHERE Id = @Id;", Connection);
            command.Parameters.Add(new SQLiteParameter("@Id") { Value = userId });
            using var reader = command.ExecuteReader();
            if (reader.Read())
            {
                return new User
                {
                    Id = reader.GetInt64(0),
                    Login = reader[1] as string,
                    Role = (Role)reader.GetInt32(3),
                    FirstName = reader[4] as string,
                    LastName = reader[5] as string,
                    Patronymic = reader[6] as string,
                    Deleted = reader.GetBoolean(7)
                };
            }

            return null;
        }
    }
}
