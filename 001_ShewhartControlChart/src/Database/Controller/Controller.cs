/*
 * Abstract base that stores the SQLiteConnection every derived controller builds its commands on.
 */
using System.Data.SQLite;

namespace ShewhartControlChart.Database.Controller
{
    public abstract class Controller
    {
        protected SQLiteConnection Connection;

        protected Controller(SQLiteConnection connection)
        {
            Connection = connection;
        }
    }
}
