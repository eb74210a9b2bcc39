/*
 * Copies ten ZENMETIX settings between a ZenmetixViewModelData and a device node through a
 * LightingFeatureScript. Reading first issues every request on the node, then takes each value
 * from the script's FeatureData, so the copying relies on those requests having filled the tables.
 * Writing sends the model's current values in the same order, with one write request per setting.
 */
namespace FeatureZenmetix
{
    using FeatureGenerics.DataHandler;
    using FeatureGenerics.Scripts;
    using FeatureGenerics.ViewModel;
    using NetworkLayout;
    using Utility;

    /// <summary>
    /// Moves the ZENMETIX settings between the view model and a node
    /// </summary>
    public class ZenmetixDataHandler : FeatureDataHandlerBase
    {
        public ZenmetixDataHandler(FeatureViewModel viewModel)
            : base(viewModel)
        {
        }

        #region ReadFromDevice

        public override void ReadFromDevice(FeatureScript script, NetworkNode node)
        {
            // This cast, and the one on the view model below, throws InvalidCastException when
            // given another script or model type.
            var zenmetixScript = (LightingFeatureScript)script;
            zenmetixScript.RequestEnabled(node);
            zenmetixScript.RequestMode(node);
            zenmetixScript.RequestActiveDimLevel(node);
            zenmetixScript.RequestInactiveDimLevel(node);
            zenmetixScript.RequestPolarity(node);
            zenmetixScript.RequestFadeOnTime(node);
            zenmetixScript.RequestHoldOffDelay(node);
            zenmetixScript.RequestFadeOffTime(node);
            zenmetixScript.RequestSwitchOffDelay(node);
            zenmetixScript.RequestEnableOutputOff(node);

            // Values are assigned only after all ten requests. Each one goes into the Value of its
            // Parameter, except Enabled, which is a plain property.
            var model = (ZenmetixViewModelData)this.ViewModel;
            model.Enabled = ItemValue<bool>(script, FeatureSet.Zenmetix.Enabled);
            model.Mode.Value = ItemValue<int>(script, FeatureSet.Zenmetix.Mode);
            model.ActiveDimLevel.Value = ItemValue<int>(script, FeatureSet.Zenmetix.ActiveDimLevel);
            model.InactiveDimLevel.Value = ItemValue<int>(script, FeatureSet.Zenmetix.InactiveDimLevel);
            model.Polarity.Value = ItemValue<int>(script, FeatureSet.Zenmetix.Polarity);
            model.FadeOnTime.Value = ItemValue<int>(script, FeatureSet.Zenmetix.FadeOnTime);
            model.HoldOffDelay.Value = ItemValue<int>(script, FeatureSet.Zenmetix.HoldOffDelay);
            model.FadeOffTime.Value = ItemValue<int>(script, FeatureSet.Zenmetix.FadeOffTime);
            model.SwitchOffDelay.Value = ItemValue<int>(script, FeatureSet.Zenmetix.SwitchOffDelay);
            model.EnableOutputOff.Value = ItemValue<bool>(script, FeatureSet.Zenmetix.EnableOutputOff);
        }

        #endregion

        #region WriteToDevice

        public override void WriteToDevice(FeatureScript script, NetworkNode node)
        {
            // Values are sent as they stand, and nothing here checks or clamps their ranges.
            var zenmetixScript = (LightingFeatureScript)script;
            var model = (ZenmetixViewModelData)this.ViewModel;
            zenmetixScript.RequestEnabledWrite(model.Enabled, node);
            zenmetixScript.RequestModeWrite(model.Mode.Value, node);
            zenmetixScript.RequestActiveDimLevelWrite(model.ActiveDimLevel.Value, node);
            zenmetixScript.RequestInactiveDimLevelWrite(model.InactiveDimLevel.Value, node);
            zenmetixScript.RequestPolarityWrite(model.Polarity.Value, node);
            zenmetixScript.RequestFadeOnTimeWrite(model.FadeOnTime.Value, node);
            zenmetixScript.RequestHoldOffDelayWrite(model.HoldOffDelay.Value, node);
            zenmetixScript.RequestFadeOffTimeWrite(model.FadeOffTime.Value, node);
            zenmetixScript.RequestSwitchOffDelayWrite(model.SwitchOffDelay.Value, node);
            zenmetixScript.RequestEnableOutputOffWrite(model.EnableOutputOff.Value, node);
        }

        #endregion

        /// <summary>
        /// Reads the cell named after the item from the first row of the table with the same key.
        /// The cast unboxes, so the stored object must be exactly T: a boxed long, for example,
        /// does not unbox to int. A table with no rows fails.
        /// </summary>
        private static T ItemValue<T>(FeatureScript script, string item)
        {
            return (T)script.FeatureData[item].Rows[0][item];
        }
    }
}
