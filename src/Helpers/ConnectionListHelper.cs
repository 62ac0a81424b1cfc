/*
 * Collects into a new list the connections whose output module is the given module.
 */
using System.Collections.Generic;
using System.Linq;
using Home.Editors.RepertoireEditor.Repertoire;

namespace Home.Editors.RepertoireEditor.Helpers;

public static class ConnectionListHelper
{
    public static IList<Connection> GetOutBoundConnectionsFor(Module module, IEnumerable<Connection> connections)
    {
        return connections.Where(connection => connection.OutputModule == module).ToList();
    }
}
