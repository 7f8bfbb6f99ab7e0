/*
 * Loads one user's non-removed event-log rows by filling the SQL templates in Queries with WHERE
 * fragments and passing the result to EntityDao. Type ids are written into the SQL as integer
 * literals in an IN list, while user values are sent as numbered parameters. An empty list becomes
 * "1=1", which keeps the template's AND chain valid without restricting rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.ServerCluster.Database;

namespace PELDEBEX.ServerCluster.Event.EventLog
{
    public class EventLogOps
    {
        public static IList<EventLog> ReadAllFiltered(Access access, IList<int> types, Guid userId)
        {
            string filter = "1=1";
            // For types [3, 7] this gives "EL.CVType IN (3, 7)", while an empty list is skipped
            // because "IN ()" is invalid SQL.
            if (types.Any())
                filter = string.Format("EL.CVType IN ({0})", string.Join(", ", types.Select(x => x.ToString()).ToArray()));

            var sql = string.Format(Queries.ReadAllFiltered, filter);

            var p = new Parameters();
            p.Add("@userId", userId);
            return EntityDao<EventLog>.LoadAll(access, sql, p, 120);
        }

        public static IList<EventLog> ReadAllFiltered(Access access, IEnumerable<string> users, IList<int> types, Guid userId)
        {
            var userList = users.ToList();
            var userInSQL = new List<string>();
            if (userList.Any())
            {
                // Index i links each predicate to the @user{i} parameter added in the loop below,
                // so both must use the same ordering of userList.
                userInSQL = userList.Select((x, i) => string.Format("EL.CVparamData LIKE @user{0}", i)).ToList();
            }
            var userFilter = "1=1";
            if (userInSQL != null && userInSQL.Any())
            {
                // The template wraps this fragment in parentheses, so the ORs cannot mix with the
                // surrounding ANDs.
                userFilter = string.Join(" OR ", userInSQL.ToArray());
            }

            var typeFilter = "1=1";
            if (types.Any())
                typeFilter = string.Format("EL.CVType IN ({0})", string.Join(", ", types.Select(x => x.ToString()).ToArray()));
            
            var sql = string.Format(Queries.ReadAllFiltered2, typeFilter, userFilter);

            var p = new Parameters();
            p.Add("@userId", userId);
            for (int i = 0; i < userList.Count; i++)
                p.Add("@user" + i, userList[i] + ";;%");
            return EntityDao<EventLog>.LoadAll(access, sql, p, 120);
        }

        public static IList<EventLog> ReadRecentFiltered(Access access, IList<int> types, Guid userId, int number)
        {
            string filter = "1=1";
            if (types.Any())
                filter = string.Format("EL.CVType IN ({0})", string.Join(", ", types.Select(x => x.ToString()).ToArray()));
            var sql = string.Format(Queries.ReadRecentFiltered, filter);

            var p = new Parameters();
            p.Add("@userId", userId);
            // This LoadAll overload also takes number, which is passed before the SQL.
            return EntityDao<EventLog>.LoadAll(access, number, sql, p, 120);
        }
    }
}
