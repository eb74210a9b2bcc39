/*
 * Sealed view model that adds event subscription on top of ZenmetixViewModelData. It subscribes
 * once the base constructor has built the model, and during Copy it detaches handlers while the
 * base copies the state.
 */
using FeatureGenerics.ViewModel;

namespace FeatureZenmetix
{
    /// <inheritdoc />
    public sealed class ZenmetixViewModel : ZenmetixViewModelData
    {
        /// <summary>
        /// ZENMETIX GUID and Version
        /// </summary>
        public ZenmetixViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }
        /// <inheritdoc />
        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            // ZenmetixViewModelData.Copy already raised a change notification while the handlers
            // were detached; this second one is raised after they are attached again.
            InvokeViewModelChanged(IntConstants.Get(1) != 0);
        }
    }
}
