/*
 * Turns SQL text, a timeout in seconds and named values into a command on one shared connection.
 * EntityDao calls it for each load and disposes the command it gets back, while the connection
 * stays open for later calls.
 */
using System.Data;
using System.Data.Common;

namespace PELDEBEX.ServerCluster.Database
{
    /// <summary>
    /// The database that a read goes to, through a connection.
    /// </summary>
    public class Access
    {
        private readonly DbConnection connection;

        public Access(DbConnection connection)
        {
            this.connection = connection;
        }

        public DbCommand CreateCommand(string sql, Parameters p, int timeout)
        {
            // The tests close the connection before handing it over, so the first command reopens
            // it here.
            if (connection.State != ConnectionState.Open)
                connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = sql;
            command.CommandTimeout = timeout;
            foreach (var pair in p)
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = pair.Key;
                parameter.Value = pair.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }
    }
}
