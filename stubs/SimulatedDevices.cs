// Stand-in for the lighting devices of the network: holds each node's memory banks in memory.
using System;
using System.Collections.Generic;
using NetworkLayout;

namespace CommLayer
{
    /// <summary>
    /// The memory banks of each node, zero at first. A bank is locked until unlocked,
    /// and a write to a locked bank throws <see cref="InvalidOperationException"/>.
    /// </summary>
    public class SimulatedDevices : ICommunicationManager
    {
        private const int BankSize = 256;

        private readonly Dictionary<(NetworkNode, ushort), byte[]> _banks = new Dictionary<(NetworkNode, ushort), byte[]>();

        private readonly HashSet<(NetworkNode, ushort)> _unlocked = new HashSet<(NetworkNode, ushort)>();

        public byte[] ReadMemoryBank(NetworkNode node, ushort bank, int offset, int length)
        {
            byte[] data = new byte[length];
            Array.Copy(this.Bank(node, bank), offset, data, 0, length);
            return data;
        }

        public void WriteMemoryBank(NetworkNode node, ushort bank, int offset, byte[] data)
        {
            if (!this._unlocked.Contains((node, bank)))
            {
                throw new InvalidOperationException(string.Format("Memory bank {0} is locked", bank));
            }

            Array.Copy(data, 0, this.Bank(node, bank), offset, data.Length);
        }

        public void UnlockMemoryBank(NetworkNode node, ushort bank)
        {
            this._unlocked.Add((node, bank));
        }

        public void LockMemoryBank(NetworkNode node, ushort bank)
        {
            this._unlocked.Remove((node, bank));
        }

        private byte[] Bank(NetworkNode node, ushort bank)
        {
            if (!this._banks.TryGetValue((node, bank), out byte[] bytes))
            {
                bytes = new byte[BankSize];
                this._banks.Add((node, bank), bytes);
            }

            return bytes;
        }
    }
}
