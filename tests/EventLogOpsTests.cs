/*
 * Rebuilds the EventLog table from EventLog.sql before each test and seeds six rows. The rows
 * cover a removed entry, another user's entry, null type and param data, and a name that begins
 * another name. Each test then checks one EventLogOps read against these rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Npgsql;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Event.EventLog;
using Xunit;

namespace PELDEBEX.ServerCluster.Tests
{
    /// <summary>
    /// The reads of EventLogOps on rows of their own.
    /// </summary>
    public class EventLogOpsTests
    {
        /// <summary>
        /// Shared by all tests; row e gets a fresh id instead, so it belongs to another user.
        /// </summary>
        private static readonly Guid Alice = Guid.NewGuid();
        private readonly Access access;

        public EventLogOpsTests()
        {
            var connection = new NpgsqlConnection(Environment.GetEnvironmentVariable("EVENTLOG_DB") ?? "Host=localhost;Username=postgres;Password=postgres");
            connection.Open();
            new NpgsqlCommand("DROP TABLE IF EXISTS EventLog; " + File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "EventLog.sql")), connection).ExecuteNonQuery();
            // User, type, key, param data, minutes ago, removed.
            foreach (var row in new[]
            {
                new object[] { Alice, 1, "a", "carol;;", 5, 0 },
                new object[] { Alice, 2, "b", "carolyn;;", 4, 0 },
                new object[] { Alice, 3, "c", "dave;;", 3, 0 },
                new object[] { Alice, 1, "d", "dave;;", 1, 1 },
                new object[] { Guid.NewGuid(), 1, "e", "carol;;", 2, 0 },
                new object[] { Alice, DBNull.Value, "f", DBNull.Value, 6, 0 },
            })
            {
                // The $n placeholders are positional, so each row's values must keep the order
                // above; the id is generated and the version is fixed at 1.
                var command = new NpgsqlCommand("INSERT INTO EventLog VALUES (gen_random_uuid(), $1, $2, $3, $4, LOCALTIMESTAMP - $5 * INTERVAL '1 minute', 1, $6)", connection);
                foreach (var value in row)
                    command.Parameters.AddWithValue(value);
                command.ExecuteNonQuery();
            }
            // Closed so that the Access under test has to reopen it.
            connection.Close();
            access = new Access(connection);
        }

        /// <summary>
        /// Sorting makes these asserts independent of result order.
        /// </summary>
        private static string Keys(IEnumerable<EventLog> entries)
        {
            return string.Concat(entries.Select(x => x.MessageKey).OrderBy(x => x));
        }

        [Fact]
        public void ReadAllFilteredReturnsTheUsersLiveEntriesOfTheTypes()
        {
            // Types 1 and 3 match a, c and d, but d is removed; e is another user's and f has no
            // type.
            Assert.Equal("ac", Keys(EventLogOps.ReadAllFiltered(access, new[] { 1, 3 }, Alice)));
        }

        [Fact]
        public void ReadAllFilteredByUsersMatchesANameOnlyUpToItsSeparator()
        {
            // b's param data names carolyn, so carol must not match it as a prefix; d is removed,
            // leaving only a.
            Assert.Equal("a", Keys(EventLogOps.ReadAllFiltered(access, new[] { "carol", "dave" }, new[] { 1, 2 }, Alice)));
        }

        [Fact]
        public void ReadRecentFilteredGivesTheNewestFirstAndNoMore()
        {
            // Live entries by age are c at 3 minutes, b at 4, a at 5, f at 6; the limit of 2 keeps
            // c then b.
            Assert.Equal(new[] { "c", "b" }, EventLogOps.ReadRecentFiltered(access, new int[0], Alice, 2).Select(x => x.MessageKey));
        }

        [Fact]
        public void EmptyListsFilterNothing()
        {
            // All four of Alice's live entries return, including f with its null type and param
            // data.
            Assert.Equal("abcf", Keys(EventLogOps.ReadAllFiltered(access, new int[0], Alice)));
            Assert.Equal("abcf", Keys(EventLogOps.ReadAllFiltered(access, new string[0], new int[0], Alice)));
        }
    }
}
