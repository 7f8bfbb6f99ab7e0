using System.Collections.Generic;

namespace PELDEBEX.ServerCluster.Database
{
    /// <summary>
    /// Named values for a command.
    /// </summary>
    public class Parameters : Dictionary<string, object>
    {
    }
}
