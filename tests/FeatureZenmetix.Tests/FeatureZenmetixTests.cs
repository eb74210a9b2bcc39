using System;
using CommLayer;
using FeatureGenerics.Interfaces;
using NetworkLayout;
using Xunit;

namespace FeatureZenmetix.Tests
{
    public class FeatureZenmetixTests
    {
        private readonly IFeaturePlugin _plugin = new FeatureZenmetix();
        private readonly SimulatedDevices _devices = new SimulatedDevices();
        private readonly NetworkNode _node = new NetworkNode();

        private ZenmetixViewModel NewModel()
        {
            return (ZenmetixViewModel)this._plugin.GetViewModel(2);
        }

        private void Write(ZenmetixViewModel model)
        {
            this._plugin.GetDataHandler(model).WriteToDevice(this._plugin.GetScript("zenmetix", this._devices), this._node);
        }

        [Fact]
        public void WrittenSettingsReadBackFromNode()
        {
            var written = this.NewModel();
            written.Enabled = true;
            written.Mode.Value = 1;
            written.ActiveDimLevel.Value = 300;
            written.InactiveDimLevel.Value = 260;
            written.Polarity.Value = 0;
            written.FadeOnTime.Value = 3;
            written.HoldOffDelay.Value = 1000;
            written.FadeOffTime.Value = 5;
            written.SwitchOffDelay.Value = 300;
            written.EnableOutputOff.Value = true;
            this.Write(written);

            var read = this.NewModel();
            this._plugin.GetDataHandler(read).ReadFromDevice(this._plugin.GetScript("zenmetix", this._devices), this._node);

            Assert.True(read.EqualsViewModelFromDevice(written, true, true));
        }

        [Fact]
        public void ViewModelHasLabelsDefaultsCloneAndCopy()
        {
            var model = this.NewModel();
            Assert.Equal("OnDimLevel", model.ActiveDimLevel.Label);
            Assert.Equal("Fade on time", model.FadeOnTime.Label);
            Assert.Equal(10, model.InactiveDimLevel.Value);

            model.FadeOffTime.Value = 7;
            var clone = (ZenmetixViewModelData)model.Clone();
            Assert.True(clone.EqualsViewModelFromDevice(model, true, true));

            bool changed = false;
            var copy = this.NewModel();
            copy.ViewModelChanged += (sender, parameterChanged) => changed = true;
            copy.Copy(clone);
            Assert.Equal(7, copy.FadeOffTime.Value);
            Assert.True(changed);
        }

        [Fact]
        public void ValidatorReportsAndCorrectsValueOutOfRange()
        {
            var model = this.NewModel();
            model.ActiveDimLevel.Value = 180;

            Assert.Equal(new[] { "OnDimLevel is not within the range 0..100" }, model.ValidateModelDelegate(model));
            model.CorrectModelDelegate(model);
            Assert.Equal(100, model.ActiveDimLevel.Value);
            Assert.Empty(model.ValidateModelDelegate(model));
        }

        [Fact]
        public void ScriptRefusesValueOutOfItsRange()
        {
            var model = this.NewModel();
            model.FadeOnTime.Value = 15;

            Assert.Throws<ArgumentException>(() => this.Write(model));
        }
    }
}
