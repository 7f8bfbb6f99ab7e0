/*
 * Takes a user id as the first argument and event types as the rest. It asks
 * EventLogOps.ReadRecentFiltered for that user's ten newest entries of those types and prints each
 * one as a sortable timestamp, type, message key and param data.
 */
using System;
using System.Linq;
using Npgsql;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Event.EventLog;

namespace PELDEBEX.ServerCluster.Example
{
    /// <summary>
    /// Prints a user's ten newest entries of the given types.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            var connection = new NpgsqlConnection(Environment.GetEnvironmentVariable("EVENTLOG_DB") ?? "Host=localhost;Username=postgres;Password=postgres");
            // Every argument after the first must parse as an int, or int.Parse throws; giving
            // none passes an empty list, which the tests show filters by no type.
            var types = args.Skip(1).Select(int.Parse).ToList();
            foreach (var entry in EventLogOps.ReadRecentFiltered(new Access(connection), types, Guid.Parse(args[0]), 10))
                Console.WriteLine("{0:s} {1} {2} {3}", entry.Timestamp, entry.Type, entry.MessageKey, entry.ParamData);
        }
    }
}
