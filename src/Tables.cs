/// <summary>
/// Static facade that forwards generic lookups to Table&lt;T&gt;; a table must be loaded first, or
/// Find returns default and FindRow returns -1.
/// </summary>
public static class Tables
{
    #region Interfaces

    public static T Find<T>(int id) where T : BaseData { return Table<T>.Find(id); }



    public static int GetRowCount<T>() where T : BaseData { return Table<T>.GetRowCount(); }
    public static T GetRow<T>(int row) where T : BaseData { return Table<T>.GetRow(row); }
    public static int FindRow<T>(int id) where T : BaseData { return Table<T>.FindRow(id); }
    #endregion
}
