/*
 * The rows of a stage table by mission id, as the NrTable*Manager classes keep them; GetMissionName
 * gives the row, or null when the id is not in the table.
 */
using System.Collections.Generic;

public class NrTable<TRow> where TRow : class
{
    private Dictionary<int, TRow> rows = new Dictionary<int, TRow>();

    public TRow GetMissionName(int id)
    {
        TRow row;
        return rows.TryGetValue(id, out row) ? row : null;
    }
}
