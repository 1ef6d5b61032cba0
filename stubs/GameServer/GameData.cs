// Stand-in for the game server (game zone): the game data tables it reads, the same CSV files the client downloads (Assets/Bundles/data).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GameServer
{
    // A table row: column name -> cell. Read when asked (the files are small); cells are plain (no quoted commas in the tables read here).
    internal sealed class DataRow : Dictionary<string, string>
    {
        internal double Num(string column) => double.Parse(this[column], CultureInfo.InvariantCulture);
        internal int Int(string column) => (int)Num(column);
    }

    internal static class GameData
    {
        internal static List<DataRow> Rows(this GameZone zone, string table)
        {
            var lines = File.ReadAllLines(Path.Combine(zone.Server.AssetsRoot, "Bundles", "data", table + ".csv")).Where(l => l.Trim().Length > 0).ToArray();
            var head = lines[0].Split(',');
            var rows = new List<DataRow>();
            foreach (var l in lines.Skip(1))
            {
                var cells = l.Split(',');
                var r = new DataRow();
                for (int i = 0; i < head.Length && i < cells.Length; i++) r[head[i].Trim()] = cells[i].Trim();
                rows.Add(r);
            }
            return rows;
        }

        // The first row whose column holds the value (null if none), as the client's Dao look-ups do.
        internal static DataRow Row(this GameZone zone, string table, string column, int value) =>
            zone.Rows(table).FirstOrDefault(r => r.Int(column) == value);
    }
}
