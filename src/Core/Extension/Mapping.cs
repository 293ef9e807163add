/*
 * Runs parameterized SQL against SQLite, opening a new connection from the Fenlebex connection
 * string on every call. Query builds a new T for each row. Execute runs a statement and returns
 * last_insert_rowid. Both go through Run, which binds args by position, so argument order must
 * match the placeholder numbers.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using Mono.Data.Sqlite;

namespace Core.Extension.Mapping
{
    // Runs SQL on the site's database (@p0, @p1, ... are the arguments) and turns each row into an entity,
    // every column into the property of the same name.
    public static class Sql
    {
        public static List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            return Run(sql, args, command =>
            {
                var list = new List<T>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var item = new T();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // GetProperty matches names case-sensitively; a column with no such
                            // property (e.g. Page's Name) or a NULL value is skipped, so that
                            // property keeps its default.
                            var property = typeof(T).GetProperty(reader.GetName(i));
                            var value = reader.GetValue(i);
                            if (property == null || value is DBNull)
                                continue;
                            var type = property.PropertyType;
                            // Convert.ChangeType converts the SQLite value to the property type
                            // (e.g. a 64-bit integer into an int). Enums go through Enum.ToObject,
                            // because ChangeType cannot produce an enum.
                            property.SetValue(item, type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type));
                        }
                        list.Add(item);
                    }
                }
                return list;
            });
        }

        // Returns the id of the row that an INSERT added.
        public static long Execute(string sql, params object[] args)
        {
            // The appended SELECT runs on the same connection, so ExecuteScalar returns the id of
            // the last insert; after a DELETE on this fresh connection that is 0.
            return Run(sql + "; SELECT last_insert_rowid();", args, command => (long)command.ExecuteScalar());
        }

        private static TResult Run<TResult>(string sql, object[] args, Func<SqliteCommand, TResult> work)
        {
            // The connection and command are disposed even when the work throws, so nothing is
            // shared between calls.
            using (var connection = new SqliteConnection(ConfigurationManager.ConnectionStrings["Fenlebex"].ConnectionString))
            using (var command = connection.CreateCommand())
            {
                connection.Open();
                command.CommandText = sql;
                for (int i = 0; i < args.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, args[i]);
                return work(command);
            }
        }
    }
}
