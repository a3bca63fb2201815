/*
 * Builds and versions the application's SQLite database file and exposes one controller per table
 * over the helper's shared connection. The base helper decides which hook runs: OnCreate builds a
 * fresh file with the full current schema and seed rows, OnUpgrade migrates older files, and
 * OnOpen attaches the controllers. The controller properties stay null until OnOpen has run, so
 * callers must not touch them before the helper has opened the database. Schema changes need three
 * edits to stay consistent: the tables in Create, a new Upgrade step, and the Version constant.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using ShewhartControlChart.Database.Controller;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.Database;

/// <summary>
/// SQLite database holding the schema and the table controllers. Version is the schema version
/// passed to the base helper for upgrade checks.
/// </summary>
public class Database2 : SqliteOpenHelper
{
    /// <summary>
    /// Compared by the base helper with the version stored in the file; raising it without adding a
    /// matching branch in OnUpgrade leaves older files unmigrated.
    /// </summary>
    private const long Version = 1;

    private const string Pass = "YOUR_DATABASE_PASSWORD";

    /// <summary>
    /// Only records the version, file name and password; no connection or controller exists until
    /// the base helper calls the hooks below.
    /// </summary>
    public Database2(string fileName)
        : base(Version, fileName, Pass)
    {

    }

    /// <summary>
    /// Set once per OnOpen; all the controllers below share the helper's Connection.
    /// </summary>
    public DeviceController Devices { get; private set; }

    public SourceController Sources { get; private set; }

    public UserController Users { get; private set; }
    
    public FirstSetController FirstSet { get; private set; }
    
    public ControlGroupController ControlGroup { get; private set; }
    
    public ValController ValController { get; private set; }

    public CompanyController Company { get; private set; }

    public NuclideController Nuclide { get; private set; }

    public override void OnCreate()
    {
        Create();
    }

    /// <summary>
    /// Recreates every controller on the current Connection, so any controller reference taken
    /// before a reopen still points at the previous connection.
    /// </summary>
    public override void OnOpen()
    {
        Devices = new DeviceController(Connection);
        Sources = new SourceController(Connection);
        Users = new UserController(Connection);
        FirstSet = new FirstSetController(Connection);
        ControlGroup = new ControlGroupController(Connection);
        ValController = new ValController(Connection);
        Company = new CompanyController(Connection);
        Nuclide = new NuclideController(Connection);
    }

    /// <summary>
    /// Only the 0 to 1 step is known; any other version pair passes through without changing the
    /// schema.
    /// </summary>
    public override void OnUpgrade(SQLiteConnection connection, SQLiteTransaction transaction, long oldVersion, long newVersion)
    {
        if (oldVersion == 0 && newVersion == 1)
        {
            Upgrade_0_1(connection, transaction);
        }
    }

    /// <summary>
    /// Opening a file written with a newer schema than Version fails here instead of running
    /// against unknown tables.
    /// </summary>
    public override void OnDowngrade(SQLiteConnection connection, SQLiteTransaction transaction, long oldVersion, long newVersion)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Works on its own connection to FileName rather than the helper's Connection, and closes it
    /// at the end, so seed rows are written before the helper opens the file.
    /// </summary>
    private void Create()
    {
        // Creates an empty database file at FileName before the connection opens it.
        SQLiteConnection.CreateFile(FileName);
        var connection = new SQLiteConnection($"Data Source={FileName};");
        connection.Open();
        // ControlGroup holds five per-measure columns plus ResultMeasure, the reference value that
        // the chart view model scales by the first-set spread to draw its limits.
        new SQLiteCommand(
                          "create table ControlGroup" +
                          " (" +
                          "Id INTEGER PRIMARY KEY," +
                          "DeviceId INTEGER," +
                          "SourceId INTEGER," +
                          "Name TEXT," +
                          "Units TEXT," +
                          "MeasTime REAL," +
                          "UserId INTEGER," +
                          "ResultMeasure REAL," +
                          "FirstMeasure REAL," +
                          "SecondMeasure REAL," +
                          "ThirdMeasure REAL," +
                          "FourthMeasure REAL," +
                          "FifthMeasure REAL" +
                          ")", connection).ExecuteNonQuery();
        new SQLiteCommand(
                          "create table Device" +
                          " (" +
                          "Id INTEGER PRIMARY KEY," +
                          "Type INTEGER," +
                          "Serial TEXT," +
                          "ReleaseDate REAL," +
                          "Delta INTEGER" +
                          ")", connection).ExecuteNonQuery();
        // Source already includes NuclideId here, which matches the column that Upgrade_0_1 adds
        // to older files.
        new SQLiteCommand(
                          "create table Source" +
                          " (" +
                          "Id INTEGER PRIMARY KEY," +
                          "Type INTEGER," +
                          "Serial TEXT," +
                          "ReleaseDate REAL," +
                          "Passport TEXT," +
                          "Name TEXT," +
                          "NuclideId INTEGER" +
                          ")", connection).ExecuteNonQuery();
        new SQLiteCommand(
                          "create table User" +
                          " (" +
                          "Id INTEGER PRIMARY KEY," +
                          "Login TEXT," +
                          "Pass TEXT NOT NULL," +
                          "Role INTEGER," +
                          "FirstName TEXT," +
                          "LastName TEXT," +
                          "Patronymic TEXT," +
                          "Deleted INTEGER" +
                          ")", connection).ExecuteNonQuery();
        new SQLiteCommand(
                          "create table FirstSet" +
                          " (" +
                          "Id INTEGER PRIMARY KEY," +
                          "GroupId INTEGER," +
                          "Value REAL" +
                          ")", connection).ExecuteNonQuery();
        new SQLiteCommand(
                          "create table Val" +
                          " (" +
                          "Id INTEGER PRIMARY KEY," +
                          "GroupId INTEGER," +
                          "UserId INTEGER," +
                          "Value REAL," +
                          "Time REAL" +
                          ")", connection).ExecuteNonQuery();
        new SQLiteCommand(
                          "create table Company" +
                          " (" +
                          "Id INTEGER PRIMARY KEY," +
                          "Name TEXT," +
                          "Address TEXT" +
                          ")", connection).ExecuteNonQuery();
        // Nuclide is part of the fresh schema, so a new file needs no upgrade to reach version 1.
        new SQLiteCommand(
                          "create table Nuclide" +
                          " (" +
                          "Id INTEGER PRIMARY KEY," +
                          "Name TEXT," +
                          "HalfLife REAL" +
                          ")", connection).ExecuteNonQuery();
        //Adding admin account
        var userController = new UserController(connection);
        // Seeds one administrator row; the second argument goes to the controller separately from
        // the User object, and Pass is a NOT NULL column.
        userController.Add(new User
        {
            Login = "admin",
            Role = Role.Admin,
            LastName = "Admin"
        }, "admin");

        // Runs on the same connection, so the seed nuclides exist before the connection is closed.
        AddNuclides(connection);
        
        connection.Close();
    }

    /// <summary>
    /// The two schema commands run inside the helper's transaction, so a failure rolls back both
    /// the new table and the new column.
    /// </summary>
    private static void Upgrade_0_1(SQLiteConnection connection, SQLiteTransaction transaction)
    {
        new SQLiteCommand(
                          "create table Nuclide" +
                          " (" +
                          "Id INTEGER PRIMARY KEY," +
                          "Name TEXT," +
                          "HalfLife REAL" +
                          ")", connection, transaction).ExecuteNonQuery();
        // Existing Source rows receive NuclideId 0, which names none of the seeded nuclides
        // because they are added afterwards.
        new SQLiteCommand(
                          "ALTER TABLE source ADD COLUMN NuclideId INTEGER DEFAULT 0", connection, transaction).ExecuteNonQuery();
        // Seeds the same nuclides as Create, so upgraded and freshly created files hold the same
        // rows.
        AddNuclides(connection);
    }

    private static void AddNuclides(SQLiteConnection connection)
    {
        var nuclideController = new NuclideController(connection);
        // HalfLife is divided into elapsed minutes in the decay correction of
        // ControlGroupViewModel, so it is stored in minutes.
        nuclideController.Add(new Nuclide
        {
            Name = "Cs-137",
            HalfLife = 15794280
        });
        nuclideController.Add(new Nuclide
        {
            Name = "Sr-90",
            HalfLife = 15137280
        });
    }
}
