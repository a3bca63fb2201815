/*
 * Inserts and reads Nuclide rows, each holding a Name and a HalfLife, on the shared connection.
 * GetAll and Get map columns by ordinal in the order Id, Name, HalfLife.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.Database.Controller
{
    public class NuclideController : Controller
    {
        public NuclideController(SQLiteConnection connection) : base(connection)
        {
        }

        public long Add(Nuclide nuclide)
        {
            var command = new SQLiteCommand("INSERT INTO Nuclide (Name, HalfLife) VALUES (@Name, @HalfLife)", Connection);
            command.Parameters.Add(new SQLiteParameter("@Name") { Value = nuclide.Name });
            command.Parameters.Add(new SQLiteParameter("@HalfLife") { Value = nuclide.HalfLife });
            command.ExecuteNonQuery();
            // Returns the rowid the insert just assigned, read from the connection right after
            // ExecuteNonQuery.
            return Connection.LastInsertRowId;
        }

        /// <summary>
        /// Reads Name with GetString rather than the as-string cast the other controllers use, so
        /// the column is expected to hold text.
        /// </summary>
        public List<Nuclide> GetAll()
        {
            using var command = new SQLiteCommand("SELECT * FROM Nuclide", Connection);
            using var reader = command.ExecuteReader();
            var nuclides = new List<Nuclide>();
            while (reader.Read())
            {
                nuclides.Add(new Nuclide
                {
                    Id = reader.GetInt64(0),
                    Name = reader.GetString(1),
                    HalfLife = reader.GetDouble(2)
                });
            }

            return nuclides;
        }

        /// <summary>
        /// Returns the Nuclide with the given Id using the same mapping as GetAll, or null when no
        /// row matches.
        /// </summary>
        public Nuclide Get(long nuclideId)
        {
            using var command = new SQLiteCommand("SELECT * FROM Nuclide WHERE Id = @Id", Connection);
            command.Parameters.Add(new SQLiteParameter("@Id") { Value = nuclideId });
            using var reader = command.ExecuteReader();
            if (reader.Read())
            {
                return new Nuclide
                {
                    Id = reader.GetInt64(0),
                    Name = reader.GetString(1),
                    HalfLife = reader.GetDouble(2)
                };
            }

            return null;
        }
    }
}
