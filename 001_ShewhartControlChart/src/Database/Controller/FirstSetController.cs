/*
 * Stores FirstSet values keyed by GroupId and computes control-chart limits from a measure and an
 * integer delta. Add and FromGroup do the table work, while the remaining methods are pure
 * arithmetic that never touch the database. Qucl and Qlcl scale the measure by 1 ± 3·Sko. Ravg and
 * Rucl scale it by UpperControlLineCoef with fixed factors.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.Database.Controller
{
    public class FirstSetController : Controller
    {
        public FirstSetController(SQLiteConnection connection) : base(connection)
        {
        }
        /// <summary>
        /// Accepts an optional transaction so the values can be inserted in the same transaction as
        /// their ControlGroup row. Returns the new rowid.
        /// </summary>
        public long Add(FirstSet set, SQLiteTransaction transaction = null)
        {
            var command = new SQLiteCommand("INSERT INTO FirstSet (GroupId, Value) VALUES (@GroupId, @Value)", Connection, transaction);
            command.Parameters.Add(new SQLiteParameter("@GroupId") { Value = set.GroupId });
            command.Parameters.Add(new SQLiteParameter("@Value") { Value = set.Value });
            command.ExecuteNonQuery();
            return Connection.LastInsertRowId;
        }
        /// <summary>
        /// Returns every row whose GroupId matches, in the order SQLite yields them. An unknown
        /// groupId gives an empty list.
        /// </summary>
        public List<FirstSet> FromGroup(long groupId)
        {
            using var command = new SQLiteCommand("SELECT * FROM FirstSet WHERE GroupId = @GroupId", Connection);
            command.Parameters.Add(new SQLiteParameter("@GroupId") { Value = groupId });
            using var reader = command.ExecuteReader();
            var firstSets = new List<FirstSet>();
            while (reader.Read())
            {
                firstSets.Add(new FirstSet()
                {
                    Id = reader.GetInt64(0),
                    GroupId = reader.GetInt64(1),
                    Value = reader.GetDouble(2)
                });
            }

            return firstSets;
        }

        public double Qavg(double measure)
        {
            return measure;
        }

        public double Qucl(double measure, int delta)
        {
            // With delta 10, Sko is 0.1/√15 ≈ 0.02582, so a measure of 100 gives Qucl ≈ 100·1.0775
            // ≈ 107.75 and Qlcl ≈ 92.25.
            return measure * (1 + 3 * Sko(delta));
        }

        public double Qlcl(double measure, int delta)
        {
            return measure * (1 - 3 * Sko(delta));
        }

        public double Ravg(double measure, int delta)
        {
            return 2.326*measure*CentralLineCoeff(delta);
        }

        public double Rucl(double measure, int delta)
        {
            // With delta 10 the coefficient is 0.1/√3 ≈ 0.05774, so a measure of 100 gives Rucl ≈
            // 28.40 and Ravg ≈ 13.43.
            return 4.918*measure*UpperControlLineCoef(delta);
        }

        public double Rlcl()
        {
            return 0;
        }

        public double UpperControlLineCoef(int delta)
        {
            return ((double)delta / 100) / Math.Sqrt(3);
        }

        /// <summary>
        /// The same σ = δ / (100·√3) as UpperControlLineCoef: the centre line is 2.326·σ.
        /// </summary>
        public double CentralLineCoeff(int delta)
        {
            return UpperControlLineCoef(delta);
        }

        public double Sko(int delta)
        {
            return (double)delta / 100 / Math.Sqrt(15);
        }
    }
}
