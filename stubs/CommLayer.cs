// Stand-in for the SCADA client's network layout and communication layer: only the members the ZENMETIX plug-in calls.
using CommLayerInterface;
using NetworkLayout;

namespace NetworkLayout
{
    /// <summary>
    /// A node of the lighting network.
    /// </summary>
    public class NetworkNode
    {
    }
}

namespace CommLayerInterface
{
    /// <summary>
    /// A message from a node.
    /// </summary>
    public class CommunicationMessage
    {
        /// <summary>
        /// The bytes read.
        /// </summary>
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// Whether a queued action reads or writes.
    /// </summary>
    public enum ReadWriteStatus
    {
        Read,
        Write
    }
}

namespace CommLayer
{
    /// <summary>
    /// Reads, writes, unlocks and locks the memory banks of the network's nodes.
    /// </summary>
    public interface ICommunicationManager
    {
        byte[] ReadMemoryBank(NetworkNode node, ushort bank, int offset, int length);

        void WriteMemoryBank(NetworkNode node, ushort bank, int offset, byte[] data);

        void UnlockMemoryBank(NetworkNode node, ushort bank);

        void LockMemoryBank(NetworkNode node, ushort bank);
    }
}
