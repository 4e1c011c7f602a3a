// Stand-in for Mono.Data.SqliteClient, the SQLite client that Unity's Mono runtime ships: it hands
// on to the NuGet package Microsoft.Data.Sqlite. The connection string keeps Mono's form,
// "URI=file:<path>" (",version=3" is accepted and ignored).
using System;
using System.Linq;

namespace Mono.Data.SqliteClient
{
    public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
    {
        public SqliteConnection(string connectionString) : base(Translate(connectionString)) { }

        private static string Translate(string mono)
        {
            var uri = mono.Split(',').Select(p => p.Trim()).First(p => p.StartsWith("URI=", StringComparison.OrdinalIgnoreCase));
            var path = uri.Substring(4);
            if (path.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) path = path.Substring(5);
            return new Microsoft.Data.Sqlite.SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString();
        }
    }
}
