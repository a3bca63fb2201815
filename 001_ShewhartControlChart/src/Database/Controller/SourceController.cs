/*
 * Persists Source records, each of which can reference a nuclide through NuclideId, using the
 * shared connection. Writes convert the Type enum to int and ReleaseDate to a Tool.ToEpoch number,
 * and reads cast and convert them back. GetAll and Get share one ordinal mapping over Id, Type,
 * Serial, ReleaseDate, Passport, Name, NuclideId. Both turn a NULL NuclideId into 0, so in the
 * model 0 means a source with no nuclide.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.Database.Controller
{
    public class SourceController : Controller
    {
        public SourceController(SQLiteConnection connection) : base(connection)
        {
        }

        public long Add(Source source)
        {
            var command = new SQLiteCommand("INSERT INTO Source (Type, Serial, ReleaseDate, Passport, Name, NuclideId)" +
                                            " VALUES (@Type, @Serial, @ReleaseDate, @Passport, @Name, @NuclideId)", Connection);
            command.Parameters.Add(new SQLiteParameter("@Type") { Value = (int)source.Type });
            command.Parameters.Add(new SQLiteParameter("@Serial") { Value = source.Serial });
            command.Parameters.Add(new SQLiteParameter("@ReleaseDate") { Value = Tool.ToEpoch(source.ReleaseDate) });
            command.Parameters.Add(new SQLiteParameter("@Passport") { Value = source.Passport });
            command.Parameters.Add(new SQLiteParameter("@Name") { Value = source.Name });
            // NuclideId is bound as given, so a source with NuclideId 0 stores 0 rather than NULL.
            // Both read paths yield 0 either way.
            command.Parameters.Add(new SQLiteParameter("@NuclideId") { Value = source.NuclideId });
            command.ExecuteNonQuery();
            return Connection.LastInsertRowId;
        }
        /// <summary>
        /// Overwrites every column except Id for the row matching source.Id. The affected-row count
        /// from ExecuteNonQuery is discarded, so callers cannot tell whether any row matched.
        /// </summary>
        public void Update(Source source)
        {
            var command = new SQLiteCommand("UPDATE Source " +
                                            "SET Type = @Type, Serial = @Serial, ReleaseDate = @ReleaseDate," +
                                                " Passport = @Passport, Name = @Name, NuclideId = @NuclideId" +
                                            " WHERE Id = @Id", Connection);
            command.Parameters.Add(new SQLiteParameter("@Type") { Value = (int)source.Type });
            command.Parameters.Add(new SQLiteParameter("@Serial") { Value = source.Serial });
            command.Parameters.Add(new SQLiteParameter("@ReleaseDate") { Value = Tool.ToEpoch(source.ReleaseDate) });
            command.Parameters.Add(new SQLiteParameter("@Passport") { Value = source.Passport });
            command.Parameters.Add(new SQLiteParameter("@Name") { Value = source.Name });
            command.Parameters.Add(new SQLiteParameter("@NuclideId") { Value = source.NuclideId });
            command.Parameters.Add(new SQLiteParameter("@Id") { Value = source.Id });
            command.ExecuteNonQuery();
        }
        /// <summary>
        /// Serial, Passport and Name go through the as-string cast, which gives null for NULL
        /// columns instead of an exception.
        /// </summary>
        public List<Source> GetAll()
        {
            using var command = new SQLiteCommand("SELECT * FROM Source", Connection);
            using var reader = command.ExecuteReader();
            var sources = new List<Source>();
            while (reader.Read())
            {
                sources.Add(new Source
                {
                    Id = reader.GetInt64(0),
                    Type = (NuclideTypes)reader.GetInt32(1),
                    Serial = reader[2] as string,
                    ReleaseDate = Tool.FromEpoch(reader.GetDouble(3)),
                    Passport = reader[4] as string,
                    Name = reader[5] as string,
                    NuclideId = reader.IsDBNull(6) ? 0 : reader.GetInt64(6)
                });
            }

            return sources;
        }

        /// <summary>
        /// Removes the row by Id and returns how many rows were deleted, or 0 when none matched.
        /// </summary>
        public int Delete(Source source)
        {
            var command = new SQLiteCommand("DELETE FROM Source " +
                                            " WHERE Id = @Id", Connection);
            command.Parameters.Add(new SQLiteParameter("@Id") { Value = source.Id });
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Uses the same mapping as GetAll for a single row, and returns null when no row has the
        /// given Id.
        /// </summary>
        public Source Get(long sourceId)
        {
            using var command = new SQLiteCommand("SELECT * FROM Source WHERE Id = @Id", Connection);
            command.Parameters.Add(new SQLiteParameter("@Id") { Value = sourceId });
            using var reader = command.ExecuteReader();
            if (reader.Read())
            {
                return new Source
                {
                    Id = reader.GetInt64(0),
                    Type = (NuclideTypes)reader.GetInt32(1),
                    Serial = reader[2] as string,
                    ReleaseDate = Tool.FromEpoch(reader.GetDouble(3)),
                    Passport = reader[4] as string,
                    Name = reader[5] as string,
                    NuclideId = reader.IsDBNull(6) ? 0 : reader.GetInt64(6)
                };
            }

            return null;
        }
    }
}
