/*
 * Supplies the table of operation modes, keyed by numeric mode value with a display string; each
 * access returns a newly built dictionary.
 */
using System.Collections.Generic;

namespace FeatureZenmetix
{
    public static class ZenmetixViewModelDefaults
    {
        #region Operation Modes

        public static Dictionary<int, string> Modes => new Dictionary<int, string>
        {
            {IntConstants.Get(1), StringConstants.Get(35190)}, {IntConstants.Get(0), StringConstants.Get(35137)}
        };

        #endregion
    }
}
