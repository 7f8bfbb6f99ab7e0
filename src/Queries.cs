/*
 * Holds the SQL templates that EventLogOps fills through string.Format, with {0} for the type
 * filter and {1} for the user filter. Each one selects only rows for @userId that have not been
 * removed.
 */
namespace PELDEBEX.ServerCluster.Event.EventLog
{
    /// <summary>
    /// Query definitions
    /// </summary>
    public class Queries
    {
        /// <summary>
        /// Because string.Format fills these templates, any literal brace added to the SQL must be
        /// doubled.
        /// </summary>
        public const string ReadAllFiltered = @"SELECT DISTINCT EL.CVid, EL.CVuserId, EL.CVtype, EL.CVmessageKey, EL.CVparamData, EL.CVtimestamp, EL.CVversion, EL.CVIsRemoved
                  FROM EventLog EL
                  WHERE EL.CVuserId = @userId 
                  AND EL.CVisRemoved = 0
                  AND {0}
                ";

        /// <summary>
        /// The parentheses around {1} keep its OR-joined user predicates under a single AND.
        /// </summary>
        public const string ReadAllFiltered2 = @"SELECT DISTINCT EL.CVid, EL.CVuserId, EL.CVtype, EL.CVmessageKey, EL.CVparamData, EL.CVtimestamp, EL.CVversion, EL.CVIsRemoved
                  FROM EventLog EL
                  WHERE EL.CVuserId = @userId 
                  AND EL.CVisRemoved = 0
                  AND {0}
                  AND ({1})
                ";

        /// <summary>
        /// Descending timestamp order puts the newest events first.
        /// </summary>
        public const string ReadRecentFiltered = @"SELECT DISTINCT EL.CVid, EL.CVuserId, EL.CVtype, EL.CVmessageKey, EL.CVparamData, EL.CVtimestamp, EL.CVversion, EL.CVIsRemoved
                  FROM EventLog EL
                  WHERE EL.CVuserId = @userId 
                  AND EL.CVisRemoved = 0
                  AND {0}
                    ORDER BY EL.CVtimestamp DESC
                ";
    }
}
