/*
 * Exercises the ZENMETIX plug-in against the in-memory devices through the same calls a client
 * makes: it writes models to a node and reads them back, checks labels, defaults, cloning and
 * copying, range validation and correction, the script's own range checks, and version conversion
 * of stored data. xUnit builds a new instance for each test, so every test starts with its own
 * zeroed banks and node.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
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
            // The cast throws InvalidCastException if the plug-in's version 2 model is not a
            // ZenmetixViewModel.
            return (ZenmetixViewModel)this._plugin.GetViewModel(2);
        }

        private void Write(ZenmetixViewModel model)
        {
            // Each call builds a new script, but all of them share the same devices object, so
            // bytes written through one script stay in the banks another script later reads for
            // the same node.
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

            // Passing true twice compares Enabled as well as every setting.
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
            // The flag turns true only if Copy raises ViewModelChanged; in the base class that
            // happens through each parameter's setter and its ValueChanged event.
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

            // Traced: 180 is above the maximum of 100, so the validator formats the label and
            // "0..100" into the shared range text.
            Assert.Equal(new[] { "OnDimLevel is not within the range 0..100" }, model.ValidateModelDelegate(model));
            // Math.Clamp(180, 0, 100) gives 100, after which the model has no problems left.
            model.CorrectModelDelegate(model);
            Assert.Equal(100, model.ActiveDimLevel.Value);
            Assert.Empty(model.ValidateModelDelegate(model));
        }

        [Theory]
        [InlineData("FadeOnTime", 15)]
        [InlineData("Mode", 2)]
        [InlineData("Mode", -1)]
        public void ScriptRefusesValueOutOfItsRange(string key, int value)
        {
            // The value skips the validator, so the script's own check has to refuse it;
            // QueueAction runs the action at once, so its ArgumentException reaches Assert.Throws.
            var model = this.NewModel();
            ((Parameter<int>)model.Parameters[key]).Value = value;

            Assert.Throws<ArgumentException>(() => this.Write(model));
        }

        [Fact]
        public void ConversionTurnsVersion1DimLevelsIntoWholePercent()
        {
            // Version 1 stored the dim levels as fractions, and version 2 is expected to store
            // them as whole percent, for example 0.8 becoming 80.
            var data = new FeatureData { FeatureVersion = 1 };
            foreach (var (item, fraction) in new[] { ("ActiveDimLevel", 0.8), ("InactiveDimLevel", 0.25) })
            {
                var table = new DataTable(item);
                table.Columns.Add(item, typeof(double));
                table.Rows.Add(fraction);
                data.ItemData.Add(item, new FeatureItemData { ItemName = item, FeatureData = table });
            }

            var conversion = this._plugin.GetConversion();
            Assert.True(conversion.ConversionPossible(data, 2));
            conversion.ConvertData(data, 2, new List<string>());

            Assert.Equal(2, data.FeatureVersion);
            // The expected values are boxed ints, so the converted column must hold int rather
            // than double.
            Assert.Equal(new object[] { 80 }, data.ItemData["ActiveDimLevel"].FeatureData.AsEnumerable().Select(row => row["ActiveDimLevel"]));
            Assert.Equal(new object[] { 25 }, data.ItemData["InactiveDimLevel"].FeatureData.AsEnumerable().Select(row => row["InactiveDimLevel"]));
        }

        [Fact]
        public void ConversionRefusesDowngradeAndUnknownVersion()
        {
            var conversion = this._plugin.GetConversion();
            // A downgrade from 2 to 1 is refused, and so is data from version 3.
            Assert.False(conversion.ConversionPossible(new FeatureData { FeatureVersion = 2 }, 1));
            Assert.False(conversion.ConversionPossible(new FeatureData { FeatureVersion = 3 }, 2));
        }
    }
}
