/*
 * Maps rows of the Company table to Company objects over the SQLite connection held by the
 * Controller base class. Add inserts a row and returns its new id, Update rewrites the row
 * matching Id, and GetAll reads every row. Values are passed as named parameters, not spliced into
 * the SQL text.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.Database.Controller
{
    public class CompanyController : Controller
    {
        // Конструктор
        public CompanyController(SQLiteConnection connection) : base(connection) { }

        // Добавить компанию в базу данных
        public long Add(Company company)
        {
            var command = new SQLiteCommand("INSERT INTO Company (Name, Address) VALUES (@Name, @Address)", Connection);
            command.Parameters.Add(new SQLiteParameter("@Name") {Value = company.Name});
            command.Parameters.Add(new SQLiteParameter("@Address") {Value = company.Address});
            command.ExecuteNonQuery();
            // LastInsertRowId belongs to the connection, not the command, so it must be read right
            // after this insert and before any other insert on the same connection.
            return Connection.LastInsertRowId;
        }

        public void Update(Company company)
        {
            var command =
                new SQLiteCommand("UPDATE Company SET Name = @Name, Address = @Address WHERE Id = @Id", Connection);
            command.Parameters.Add(new SQLiteParameter("@Name") {Value = company.Name});
            command.Parameters.Add(new SQLiteParameter("@Address") {Value = company.Address});
            // If no row has this Id, the UPDATE changes nothing and raises no error.
            command.Parameters.Add(new SQLiteParameter("@Id") {Value = company.Id});
            command.ExecuteNonQuery();
        }

        public List<Company> GetAll()
        {
            using var command = new SQLiteCommand("SELECT * FROM Company", Connection);
            using var read = command.ExecuteReader();
            var list = new List<Company>();
            while (read.Read())
            {
                // Columns are read by position, so this depends on the table order Id, Name,
                // Address; a NULL Name or Address becomes null through the as cast.
                list.Add(new Company
                {
                    Id = read.GetInt64(0),
                    Name = read[1] as string,
                    Address = read[2] as string
                });
            }
            return list;
        }
    }
}
