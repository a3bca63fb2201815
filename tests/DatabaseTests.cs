using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using ShewhartControlChart.Database;
using ShewhartControlChart.Database.Model;
using Xunit;

namespace ShewhartControlChart.Tests
{
    public class DatabaseTests : IDisposable
    {
        private readonly string _file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".sqlite");

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            File.Delete(_file);
        }

        private Database2 Open()
        {
            var db = new Database2(_file);
            db.Open();
            return db;
        }

        /// <summary>
        /// Writes a file by hand, as an older program or a newer one would have left it.
        /// </summary>
        private void Prepare(params string[] sql)
        {
            using var connection = new SQLiteConnection($"Data Source={_file};");
            connection.Open();
            foreach (var text in sql)
            {
                new SQLiteCommand(text, connection).ExecuteNonQuery();
            }
        }

        [Fact]
        public void NewFileHoldsAdminAndNuclides()
        {
            var db = Open();
            Assert.Equal(Role.Admin, db.Users.Login("admin", "admin").Role);
            Assert.Null(db.Users.Login("admin", "wrong"));
            Assert.Equal(new[] { "Cs-137", "Sr-90" }, db.Nuclide.GetAll().Select(n => n.Name));
            db.Close();

            var again = Open();
            Assert.Single(again.Users.GetAll());
            again.Close();
        }

        [Fact]
        public void VersionZeroFileIsUpgradedOnOpen()
        {
            Prepare("create table Source (Id INTEGER PRIMARY KEY, Type INTEGER, Serial TEXT, ReleaseDate REAL, Passport TEXT, Name TEXT)",
                    "insert into Source (Type, Serial, ReleaseDate, Passport, Name) values (1, 'S1', 0, 'P1', 'Old')");
            var db = Open();
            Assert.Equal(2, db.Nuclide.GetAll().Count);
            var source = db.Sources.GetAll().Single();
            Assert.Equal("Old", source.Name);
            Assert.Equal(0, source.NuclideId);
            db.Close();
        }

        [Fact]
        public void NewerFileIsRefused()
        {
            Prepare("create table Nuclide (Id INTEGER PRIMARY KEY, Name TEXT, HalfLife REAL)", "PRAGMA user_version = 2");
            Assert.Throws<NotSupportedException>(() => new Database2(_file).Open());
        }

        [Fact]
        public void UsersAreAddedEditedAndDeleted()
        {
            var db = Open();
            var user = new User { Login = "ivanov", Role = Role.User, LastName = "Иванов", FirstName = "Иван" };
            user.Id = db.Users.Add(user, "1");
            user.Patronymic = "Иванович";
            db.Users.Update(user);
            db.Users.UpdatePass(user.Id, "2");
            Assert.Null(db.Users.Login("ivanov", "1"));
            Assert.Equal("Иванов Иван Иванович", db.Users.Login("ivanov", "2").FullName);
            db.Users.Delete(user);
            Assert.Null(db.Users.Get(user.Id));
            db.Close();
        }

        [Fact]
        public void DevicesKeepTheirDelta()
        {
            var db = Open();
            var device = new Device { Type = NuclideTypes.Beta, Serial = "D-7", ReleaseDate = new DateTime(2019, 1, 1), Delta = 15 };
            device.Id = db.Devices.Add(device);
            var read = db.Devices.Get(device.Id);
            Assert.Equal((NuclideTypes.Beta, "D-7", new DateTime(2019, 1, 1), 15), (read.Type, read.Serial, read.ReleaseDate, read.Delta));
            db.Devices.Delete(read);
            Assert.Empty(db.Devices.GetAll());
            db.Devices.Add(new Device());
            Assert.Null(db.Devices.GetAll().Single().Serial);
            db.Close();
        }

        [Fact]
        public void SourcesKeepTheirNuclide()
        {
            var db = Open();
            var strontium = db.Nuclide.GetAll().Single(n => n.Name == "Sr-90");
            var source = new Source { Name = "ОИ", Type = NuclideTypes.Beta, Serial = "1", Passport = "П", ReleaseDate = new DateTime(2020, 1, 1) };
            source.Id = db.Sources.Add(source);
            source.NuclideId = strontium.Id;
            source.Passport = "П-2";
            db.Sources.Update(source);
            var read = db.Sources.Get(source.Id);
            Assert.Equal((strontium.Id, "П-2"), (read.NuclideId, read.Passport));
            new SQLiteCommand("insert into Source (Type, ReleaseDate) values (1, 0)", db.Connection).ExecuteNonQuery();
            Assert.Equal(2, db.Sources.GetAll().Count);
            db.Close();
        }

        [Fact]
        public void ControlGroupsKeepTheirMeasures()
        {
            var db = Open();
            var group = new ControlGroup
            {
                DeviceId = 1, SourceId = 2, UserId = 3, Name = "Cs", Units = "Бк/г", MeasTime = new DateTime(2026, 3, 2),
                FirstMeasure = 10, SecondMeasure = 12, ThirdMeasure = 11, FourthMeasure = 9, FifthMeasure = 13, ResultMeasure = 11
            };
            using (var transaction = db.Connection.BeginTransaction())
            {
                group.Id = db.ControlGroup.Add(group, transaction);
                transaction.Commit();
            }

            var read = db.ControlGroup.GetAll().Single();
            Assert.Equal(new[] { 10.0, 12, 11, 9, 13, 11 },
                new[] { read.FirstMeasure, read.SecondMeasure, read.ThirdMeasure, read.FourthMeasure, read.FifthMeasure, read.ResultMeasure });
            Assert.Equal((1L, 2L, 3L, new DateTime(2026, 3, 2)), (read.DeviceId, read.SourceId, read.UserId, read.MeasTime));
            read.Name = "Cs-2";
            db.ControlGroup.Update(read);
            Assert.Equal("Cs-2", db.ControlGroup.GetAll().Single().Name);
            db.ControlGroup.Delete(read);
            Assert.Empty(db.ControlGroup.GetAll());
            db.ControlGroup.Add(new ControlGroup(), null);
            Assert.Null(db.ControlGroup.GetAll().Single().Name);
            db.Close();
        }

        [Fact]
        public void CompanyIsAddedBlankThenFilled()
        {
            var db = Open();
            db.Company.Add(new Company());
            var company = db.Company.GetAll().Single();
            Assert.Null(company.Name);
            company.Name = "Лаборатория \"Альфа\"";
            company.Address = "Москва";
            db.Company.Update(company);
            var read = db.Company.GetAll().Single();
            Assert.Equal(("Лаборатория \"Альфа\"", "Москва"), (read.Name, read.Address));
            db.Close();
        }

        [Fact]
        public void WeekValuesAreFoundByTodayAndReadNewestFirst()
        {
            var db = Open();
            db.ValController.Add(new Val { GroupId = 1, UserId = 2, Value = 5, Time = DateTime.Today.AddDays(-1) });
            var today = new Val { GroupId = 1, UserId = 2, Value = 6, Time = DateTime.Today };
            today.Id = db.ValController.Add(today);

            var found = db.ValController.FromGroupUserTime(1, 2, DateTime.Today);
            Assert.Equal(today.Id, found.Id);
            Assert.True(DateTime.Today == found.Time);
            found.Value = 7;
            db.ValController.Update(found);

            Assert.Equal(2, db.ValController.GetCountMeasures(1, 2));
            Assert.Equal(0, db.ValController.GetCountMeasures(1, 3));
            Assert.Equal(new[] { 7.0, 5 }, db.ValController.GetNValues(1, 2, 5).Select(v => v.Value));
            Assert.Single(db.ValController.GetNValues(1, 2, 1));
            db.Close();
        }

        [Fact]
        public void WeekSetsHoldFiveValuesOldestFirst()
        {
            var db = Open();
            Assert.Null(db.ValController.WeekSet(1, 2));
            for (var day = 12; day > 0; day--)
            {
                db.ValController.Add(new Val { GroupId = 1, UserId = 2, Value = day, Time = DateTime.Today.AddDays(-day) });
            }

            var sets = db.ValController.WeekSet(1, 2);
            Assert.Equal(new[] { 12.0, 11, 10, 9, 8 }, sets[0].Select(v => v.Value));
            Assert.Equal(new[] { 5, 5 }, sets.Select(s => s.Count));
            db.Close();
        }
    }
}
