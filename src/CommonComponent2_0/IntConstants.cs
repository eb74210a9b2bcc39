using System.Collections.Generic;

/// <summary>
/// Numbers shared by the view models, looked up by id
/// </summary>
internal static class IntConstants
{
    private static readonly Dictionary<int, int> Values = new Dictionary<int, int>
    {
        { 0, 1 },
        { 1, 0 },
        { 2, 1 },
        { 13, 100 },
        { 15, 14 },
        { 17, 16363 },
        { 21, 10 }
    };

    /// <summary>
    /// The number of the given id
    /// </summary>
    public static int Get(int id)
    {
        return Values[id];
    }

    /// <summary>
    /// The number of the given id as a double
    /// </summary>
    public static double GetDouble(int id)
    {
        return Values[id];
    }
}
