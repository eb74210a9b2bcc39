using System.Collections.Generic;

/// <summary>
/// Texts shared by the view models and resources, looked up by id
/// </summary>
internal static class StringConstants
{
    private static readonly Dictionary<int, string> Values = new Dictionary<int, string>
    {
        { 34972, "Model is not a ZENMETIX view model" },
        { 35015, "Mode" },
        { 35010, "ActiveDimLevel" },
        { 35027, "InactiveDimLevel" },
        { 35106, "Polarity" },
        { 35125, "FadeOnTime" },
        { 35134, "HoldOffDelay" },
        { 35085, "FadeOffTime" },
        { 35089, "SwitchOffDelay" },
        { 35174, "EnableOutputOff" },
        { 35190, "Presence" },
        { 35137, "Absence" },
        { 35236, "DefaultText" },
        { 35286, "ZenmetixFadeOnTime" },
        { 35312, "ZenmetixFadeOffTime" },
        { 35489, "ZenmetixSwitchOffDelay" }
    };

    /// <summary>
    /// The text of the given id
    /// </summary>
    public static string Get(int id)
    {
        return Values[id];
    }
}
