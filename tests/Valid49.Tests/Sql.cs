/*
 * Gives the tests direct SQL access to the test database. Each call opens its own connection with
 * pooling off, runs one command and closes the connection when leaving the using block.
 */
using System;
using Npgsql;

namespace Talteno.Valid49.Tests
{
    /// <summary>Rows a test makes or reads itself, in the database that db/setup loads.</summary>
    public static class Sql
    {
        const string Connection = "Host=127.0.0.1;Port=5432;Username=valid49;Password=valid49;Database=valid49;Pooling=false";

        public static void Run(string sql)
        {
            using (var cn = new NpgsqlConnection(Connection))
            {
                cn.Open();
                new NpgsqlCommand(sql, cn).ExecuteNonQuery();
            }
        }

        public static string Scalar(string sql)
        {
            using (var cn = new NpgsqlConnection(Connection))
            {
                cn.Open();
                // Convert.ToString turns a null result, whether SQL NULL or no row, into "", and
                // tests compare empty values against that.
                return Convert.ToString(new NpgsqlCommand(sql, cn).ExecuteScalar());
            }
        }
    }
}
