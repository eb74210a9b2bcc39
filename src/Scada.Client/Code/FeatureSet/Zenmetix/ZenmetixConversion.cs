/*
 * Upgrades stored Zenmetix feature data between versions. Source versions 1 and 2 are accepted,
 * except that any version above 1 may not go back to 1. The only real change is 1 to 2, where both
 * dim levels move from a fraction stored as double to an integer percent, each in a new
 * one-column, one-row table.
 */
using FeatureGenerics.Interfaces;
using System;
using System.Collections.Generic;
using Utility;
using System.Data;
using FeatureGenerics.DataHandler;

internal class DimLevelConversion : IFeatureConversion
{
    #region Interface

    /// <summary>
    /// Version 2 to target 1 gives false at the first check; version 1 to 2 gives true; version 3
    /// or 0 gives false.
    /// </summary>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion > 1 && targetVersion == 1)
        {
            return false;
        }

        if (data.FeatureVersion >= 1)
        {
            return data.FeatureVersion <= 2;
        }

        return false;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Downgrades and same-version requests leave the data untouched.
        if (data.FeatureVersion < targetVersion)
        {
            switch (data.FeatureVersion)
            {
                case 1:
                    if (targetVersion > 1)
                    {
                        ConvertFromVersion1ToVersion2(data);
                    }
                    break;
            }
        }
    }

    #endregion

    #region Private

    private static void ConvertFromVersion1ToVersion2(FeatureData data)
    {
        // change to version 2
        data.FeatureVersion = 2;

        // convert active and inactive dim levels from fraction to integer percent
        FeatureItemData tablesActiveDimLevel = data.ItemData[FeatureSet.Zenmetix.ActiveDimLevel];
        // The cell must hold a boxed double or the cast throws; Convert.ToInt32 rounds half to
        // even, so 0.35 becomes 35 and 0.125 (12.5) becomes 12.
        int activeDimLevelValue = Convert.ToInt32((double)tablesActiveDimLevel.FeatureData.Rows[0][FeatureSet.Zenmetix.ActiveDimLevel] * 100);
        FeatureItemData tablesInactiveDimLevel = data.ItemData[FeatureSet.Zenmetix.InactiveDimLevel];
        int inactiveDimLevelValue = Convert.ToInt32((double)tablesInactiveDimLevel.FeatureData.Rows[0][FeatureSet.Zenmetix.InactiveDimLevel] * 100);

        // Both values are read before removal because the old tables go with their items; removing
        // first lets the new items take the same keys.
        data.ItemData.Remove(FeatureSet.Zenmetix.ActiveDimLevel);
        data.ItemData.Remove(FeatureSet.Zenmetix.InactiveDimLevel);

        // Each new table is named after its item and holds a single int column with one row.
        DataTable activeDimLevel = new DataTable(FeatureSet.Zenmetix.ActiveDimLevel);
        activeDimLevel.Columns.Add(FeatureSet.Zenmetix.ActiveDimLevel, typeof(int));
        activeDimLevel.Rows.Add(new object[] { activeDimLevelValue });

        FeatureItemData activeItem = new FeatureItemData();
        activeItem.ItemName = FeatureSet.Zenmetix.ActiveDimLevel;
        activeItem.FeatureData = activeDimLevel;
        data.ItemData.Add(activeItem.ItemName, activeItem);

        DataTable inactiveDimLevel = new DataTable(FeatureSet.Zenmetix.InactiveDimLevel);
        inactiveDimLevel.Columns.Add(FeatureSet.Zenmetix.InactiveDimLevel, typeof(int));
        inactiveDimLevel.Rows.Add(new object[] { inactiveDimLevelValue });

        FeatureItemData item = new FeatureItemData();
        item.ItemName = FeatureSet.Zenmetix.InactiveDimLevel;
        item.FeatureData = inactiveDimLevel;
        data.ItemData.Add(item.ItemName, item);
    }

    #endregion
}
