/*
 * Connects the Zenmetix feature to the generic feature framework by answering each factory request
 * from the host with the matching Zenmetix script, view model, data handler or version conversion.
 * Apart from the script id check, none of the optional parameters change what is returned.
 */
namespace FeatureZenmetix
{
    using CommLayer;
    using FeatureGenerics.DataHandler;
    using DeviceLayerInterface;
    using FeatureGenerics.Interfaces;
    using FeatureGenerics.Scripts;
    using FeatureGenerics.ViewModel;
    using NetworkLayout;
    using Utility;

    public partial class FeatureZenmetix : IFeaturePlugin
    {
        #region GetScript

        public string FeatureId
        {
            get
            {
                return FeatureSet.Zenmetix.FeatureId;
            }
        }

        /// <summary>
        /// Only the exact, case-sensitive id "zenmetix" produces a script, bound to the given
        /// communication manager; any other id, null included, returns null, and
        /// specialParametersObject is ignored.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if (scriptId == "zenmetix")
            {
                return new ZenmetixFeatureScript(commManager);
            }

            return null;
        }

        #endregion

        #region GetViewModel

        /// <summary>
        /// featureId, readableName and specialParametersObject are ignored: id and short name
        /// always come from FeatureSet.Zenmetix, and only featureVersion is passed through.
        /// </summary>
        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new ZenmetixViewModel(FeatureSet.Zenmetix.FeatureId, FeatureSet.Zenmetix.ShortName, featureVersion);
        }

        #endregion

        #region InitializeViewModel

        /// <summary>
        /// Intentionally empty, so the view model is not filled from device properties or the read
        /// node here.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        #endregion

        #region GetDataHandler

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            return new ZenmetixDataHandler(viewModel);
        }

        #endregion

        #region GetConversion

        /// <summary>
        /// Version upgrades of stored Zenmetix data go through this conversion.
        /// </summary>
        public IFeatureConversion GetConversion()
        {
            return new DimLevelConversion();
        }

        #endregion
    }
}
