/*
 * Reads and writes Device rows on the shared connection. The Type enum is stored as its integer
 * value and ReleaseDate as a Tool.ToEpoch number. GetAll and Get build Device objects with the
 * same ordinal mapping, so both depend on the column order Id, Type, Serial, ReleaseDate, Delta.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.Database.Controller
{
    public class DeviceController : Controller
    {
        public DeviceController(SQLiteConnection connection) : base(connection)
        {
        }

        public long Add(Device device)
        {
            var command = new SQLiteCommand("INSERT INTO Device (Type, Serial, ReleaseDate, Delta)" +
                                            " VALUES (@Type, @Serial, @ReleaseDate, @Delta)", Connection);
            // The enum is stored as an int, and reads cast the integer straight back to
            // NuclideTypes, so any integer in the column becomes a NuclideTypes value.
            command.Parameters.Add(new SQLiteParameter("@Type") { Value = (int)device.Type });
            command.Parameters.Add(new SQLiteParameter("@Serial") { Value = device.Serial });
            command.Parameters.Add(new SQLiteParameter("@ReleaseDate") { Value = Tool.ToEpoch(device.ReleaseDate) });
            command.Parameters.Add(new SQLiteParameter("@Delta") { Value = device.Delta });
            command.ExecuteNonQuery();
            // Returns the rowid the insert just assigned, read from the connection immediately
            // after ExecuteNonQuery.
            return Connection.LastInsertRowId;
        }
        public List<Device> GetAll()
        {
            using var command = new SQLiteCommand("SELECT * FROM Device", Connection);
            using var reader = command.ExecuteReader();
            var devices = new List<Device>();
            while (reader.Read())
            {
                devices.Add(new Device
                {
                    Id = reader.GetInt64(0),
                    Type = (NuclideTypes)reader.GetInt32(1),
                    Serial = reader[2] as string,
                    ReleaseDate = Tool.FromEpoch(reader.GetDouble(3)),
                    Delta = reader.GetInt32(4)
                });
            }

            return devices;
        }

        /// <summary>
        /// Deletes by device.Id only and returns the number of rows removed, or 0 when none
        /// matched.
        /// </summary>
        public int Delete(Device device)
        {
            var command = new SQLiteCommand("DELETE FROM Device " +
                                            " WHERE Id = @Id", Connection);
            command.Parameters.Add(new SQLiteParameter("@Id") { Value = device.Id });
            return command.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the row with the given Id mapped exactly as in GetAll, or null when no row
        /// matches. Only the first row read is mapped.
        /// </summary>
        public Device Get(long deviceId)
        {
            using var command = new SQLiteCommand("SELECT * FROM Device WHERE Id = @Id", Connection);
            command.Parameters.Add(new SQLiteParameter("@Id") { Value = deviceId });
            using var reader = command.ExecuteReader();
            if (reader.Read())
            {
                return new Device
                {
                    Id = reader.GetInt64(0),
                    Type = (NuclideTypes)reader.GetInt32(1),
                    Serial = reader[2] as string,
                    ReleaseDate = Tool.FromEpoch(reader.GetDouble(3)),
                    Delta = reader.GetInt32(4)
                };
            }

            return null;
        }
    }
}
