/*
 * Holds the string keys of the ZENMETIX feature: an id and a short name, then one item name per
 * setting, which ZenmetixDataHandler uses both as the table key in the script's FeatureData and as
 * the column it reads.
 */
namespace Utility
{
    /// <summary>
    /// Ids, names and item names of the features
    /// </summary>
    public static class FeatureSet
    {
        /// <summary>
        /// The ZENMETIX feature
        /// </summary>
        public static class Zenmetix
        {
            public const string FeatureId = "6f1d2c8e-4b7a-4e39-9a52-d0c3f7e81b64";
            public const string ShortName = "ZENMETIX";

            /// <summary>
            /// Enabled is the one item without a Parameter on the view model; the handler reads and
            /// writes it through the model's Enabled flag.
            /// </summary>
            public const string Enabled = "Enabled";
            public const string Mode = "Mode";
            public const string ActiveDimLevel = "ActiveDimLevel";
            public const string InactiveDimLevel = "InactiveDimLevel";
            public const string Polarity = "Polarity";
            public const string FadeOnTime = "FadeOnTime";
            public const string HoldOffDelay = "HoldOffDelay";
            public const string FadeOffTime = "FadeOffTime";
            public const string SwitchOffDelay = "SwitchOffDelay";
            public const string EnableOutputOff = "EnableOutputOff";
        }
    }
}
