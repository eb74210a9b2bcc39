// Stand-in for the SCADA client's feature framework (FeatureGenerics) and the types the ZENMETIX plug-in is handed: only the members it calls.
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

namespace DeviceLayerInterface
{
    public interface IDeviceProperties
    {
    }
}

namespace Utility
{
    public class PrivilegesData
    {
    }
}

namespace FeatureGenerics
{
    /// <summary>
    /// Texts shared by all features.
    /// </summary>
    public static class FeatureGenericStrings
    {
        public static string ViewModel_Percentage => "%";

        public static string ViewModel_Seconds => "s";

        /// <summary>
        /// {0}: the setting, {1}: its range.
        /// </summary>
        public static string Script_FeatureValueNotWithinRange => "{0} is not within the range {1}";
    }
}

namespace FeatureGenerics.Validator
{
    /// <summary>
    /// Gives the problems of a view model, none when it is valid.
    /// </summary>
    public delegate List<string> ValidateModel(ViewModel.FeatureViewModel model);

    /// <summary>
    /// Corrects a view model in place.
    /// </summary>
    public delegate void CorrectModel(ViewModel.FeatureViewModel model);
}

namespace FeatureGenerics.Scripts
{
    /// <summary>
    /// Reads and writes the items of a feature on a node; the data read stands in <see cref="FeatureData"/>.
    /// </summary>
    public abstract class FeatureScript
    {
        private readonly ICommunicationManager _commManager;

        protected FeatureScript(ICommunicationManager commManager, object specialParametersObject)
        {
            this._commManager = commManager;
        }

        public Dictionary<string, DataTable> FeatureData { get; } = new Dictionary<string, DataTable>();

        public abstract List<ushort> UsedMemoryBanks();

        /// <summary>
        /// Runs the action at once; its exception goes to the caller.
        /// </summary>
        protected void QueueAction(Action action, string item, ReadWriteStatus status, NetworkNode node)
        {
            action();
        }

        protected void ReadMemoryBank(ushort bank, int offset, int length, Action<CommunicationMessage> received, NetworkNode node)
        {
            received(new CommunicationMessage { Data = this._commManager.ReadMemoryBank(node, bank, offset, length) });
        }

        protected void WriteMemoryBank(ushort bank, int offset, byte[] data, NetworkNode node)
        {
            this._commManager.WriteMemoryBank(node, bank, offset, data);
        }

        protected void UnlockMemoryBank(ushort bank, NetworkNode node)
        {
            this._commManager.UnlockMemoryBank(node, bank);
        }

        protected void LockMemoryBank(ushort bank, NetworkNode node)
        {
            this._commManager.LockMemoryBank(node, bank);
        }
    }
}

namespace FeatureGenerics.DataHandler
{
    /// <summary>
    /// Stored data of a feature, one table an item.
    /// </summary>
    public class FeatureData
    {
        public int FeatureVersion { get; set; }

        public Dictionary<string, FeatureItemData> ItemData { get; } = new Dictionary<string, FeatureItemData>();
    }

    public class FeatureItemData
    {
        public string ItemName { get; set; }

        public DataTable FeatureData { get; set; }
    }

    /// <summary>
    /// Moves a feature's settings between its view model and a node.
    /// </summary>
    public abstract class FeatureDataHandlerBase
    {
        protected FeatureDataHandlerBase(ViewModel.FeatureViewModel viewModel)
        {
            this.ViewModel = viewModel;
        }

        public ViewModel.FeatureViewModel ViewModel { get; }

        public abstract void ReadFromDevice(Scripts.FeatureScript script, NetworkNode node);

        public abstract void WriteToDevice(Scripts.FeatureScript script, NetworkNode node);
    }
}

namespace FeatureGenerics.Interfaces
{
    public interface IFeatures
    {
    }

    /// <summary>
    /// Converts stored data of a feature between its versions.
    /// </summary>
    public interface IFeatureConversion
    {
        bool ConversionPossible(DataHandler.FeatureData data, int targetVersion);

        void ConvertData(DataHandler.FeatureData data, int targetVersion, List<string> warnings);
    }

    /// <summary>
    /// What the client loads of a feature.
    /// </summary>
    public interface IFeaturePlugin
    {
        string FeatureId { get; }

        Scripts.FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null);

        ViewModel.FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null);

        void InitializeViewModel(DeviceLayerInterface.IDeviceProperties properties, ViewModel.FeatureViewModel viewModel, NetworkNode readNode = null);

        DataHandler.FeatureDataHandlerBase GetDataHandler(ViewModel.FeatureViewModel viewModel, IFeatures featureSet = null, Utility.PrivilegesData privilegesData = null);

        IFeatureConversion GetConversion();
    }
}
