// Stands in for the SQLite4Unity3d plug-in's connection (outside code): it hands on to the NuGet
// package sqlite-net-pcl, whose Table<T>() query passes values to SQLite as parameters.
namespace SQLite4Unity3d
{
    public class SQLiteConnection : SQLite.SQLiteConnection
    {
        public SQLiteConnection(string databasePath) : base(databasePath) { }
    }
}
