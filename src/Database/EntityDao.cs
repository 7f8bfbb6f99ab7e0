/*
 * Runs a query through Access and maps each row onto a new T. A column fills the public instance
 * property whose name, ignoring case, is the column name without its first two characters.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PELDEBEX.ServerCluster.Database
{
    /// <summary>
    /// Loads rows: a column fills the property named as it less its "CV" prefix.
    /// </summary>
    public class EntityDao<T> where T : new()
    {
        public static IList<T> LoadAll(Access access, string sql, Parameters p, int timeout)
        {
            // int.MaxValue serves as no limit, so every row is read.
            return LoadAll(access, int.MaxValue, sql, p, timeout);
        }

        public static IList<T> LoadAll(Access access, int number, string sql, Parameters p, int timeout)
        {
            var result = new List<T>();
            using (var command = access.CreateCommand(sql, p, timeout))
            using (var reader = command.ExecuteReader())
            {
                // The count is checked before Read, so a limit of 0 returns an empty list without
                // reading a row.
                while (result.Count < number && reader.Read())
                {
                    var entity = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // A column named CVMessageKey looks up MessageKey; a name shorter than two
                        // characters makes Substring throw.
                        var property = typeof(T).GetProperty(reader.GetName(i).Substring(2), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        // Columns with no matching property are skipped, and a null value leaves
                        // the property at its default.
                        if (property != null && !reader.IsDBNull(i))
                            property.SetValue(entity, Convert.ChangeType(reader.GetValue(i), property.PropertyType));
                    }
                    result.Add(entity);
                }
            }
            return result;
        }
    }
}
