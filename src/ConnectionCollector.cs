/*
 * Gathers disposable connections and releases them together: DisconnectAll disposes each in
 * insertion order, then clears the list.
 */
using System;
using System.Collections.Generic;

public class ConnectionCollector
{
    List<IDisposable> connections = new List<IDisposable>();

    public ConnectionCollector()
    {
    }

    /// <summary>
    /// Write-only alias for Add, so assignment syntax registers a connection.
    /// </summary>
    public IDisposable add
    {
        set
        {
            Add(value);
        }
    }

    public void Add(IDisposable connection)
    {
        connections.Add(connection);
    }

    public void DisconnectAll()
    {
        foreach (var connection in connections)
        {
            connection.Dispose();
        }
        connections.Clear();
    }
}
