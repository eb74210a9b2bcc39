/*
 * Reads and writes ten lighting settings that sit at fixed byte offsets in memory bank 351 of a
 * network node. Each setting has three overrides: an Apply method that requests its bytes, a
 * Receive callback that decodes the reply, and an ApplyWrite method that encodes a new value. On
 * the read path, ApplyX passes a lambda to ReadMemoryBank, and ReceiveX stores the decoded value
 * in its field and hands it to the base class's AddXRow. On the write path, the value is
 * range-checked, turned into one or two bytes, then written between UnlockMemoryBank and
 * LockMemoryBank.
 */
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;

/// <summary>
/// Bank 351 is laid out as polarity at 3, enabled at 5, mode at 6, active dim level at 7–8,
/// inactive dim level at 9–10, fade on time at 14, hold off delay at 16–17, fade off time at 18,
/// switch off delay at 19–20 and enable output off at 21.
/// </summary>
class ZenmetixFeatureScript : LightingFeatureScript
{
    /// <summary>
    /// Holds the last value decoded by ReceiveEnabled. Each field below is likewise set only by its
    /// own Receive callback.
    /// </summary>
    private bool _enabled;
    private int _mode;
    private int _activeDimLevel;
    private int _inactiveDimLevel;
    private int _polarity;
    private int _fadeOnTime;
    private int _holdOffDelay;
    private int _fadeOffTime;
    private int _switchOffDelay;
    private bool _enableOutputOff;

    public ZenmetixFeatureScript(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Reports bank 351 as the only bank this script reads or writes.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            351,
        };
    }

    protected override void ApplyEnabled(NetworkNode node)
    {
        // Requests one byte at offset 5. The reply message is routed to ReceiveEnabled.
        ReadMemoryBank(351, 5, 1, value => ReceiveEnabled(value), node);
    }

    protected override void ApplyEnabledWrite(bool enabled, NetworkNode node)
    {
        // Booleans go to the device as a single byte, 1 for true and 0 for false.
        byte enabledByte = (byte)(enabled ? 1 : 0);
        // Each write in this class follows the same order: unlock the bank, write the bytes at the
        // setting's offset, then lock the bank again.
        UnlockMemoryBank(351, node);
        WriteMemoryBank(351, 5, new byte[] { enabledByte }, node);
        LockMemoryBank(351, node);
    }

    protected override void ReceiveEnabled(CommunicationMessage message)
    {
        // Any nonzero byte reads back as enabled, not just 1.
        _enabled = message.Data[0] > 0;
        AddEnabledRow(_enabled);
    }

    protected override void ApplyMode(NetworkNode node)
    {
        ReadMemoryBank(351, 6, 1, value => ReceiveMode(value), node);
    }

    protected override void ApplyModeWrite(int mode, NetworkNode node)
    {
        // Only 0 and 1 pass the check, so the byte cast below never truncates.
        if (!(mode >= 0 && mode <= 1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Mode", "0..1"));
        }

        byte modeByte = (byte)mode;
        UnlockMemoryBank(351, node);
        WriteMemoryBank(351, 6, new byte[] { modeByte }, node);
        LockMemoryBank(351, node);
    }

    protected override void ReceiveMode(CommunicationMessage message)
    {
        _mode = message.Data[0];
        AddModeRow(_mode);
    }

    protected override void ApplyActiveDimLevel(NetworkNode node)
    {
        // Reads two bytes starting at offset 7, so the value spans offsets 7 and 8.
        ReadMemoryBank(351, 7, 2, value => ReceiveActiveDimLevel(value), node);
    }

    protected override void ApplyActiveDimLevelWrite(int activeDimLevel, NetworkNode node)
    {
        // Accepts 0 through 15586. Rejecting negatives keeps the shift-and-mask encoding below
        // from writing wrapped bytes.
        if (!(activeDimLevel >= 0 && activeDimLevel <= 15586))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Active dim level", "1..15586"));
        }

        // Two-byte values are stored big-endian, high byte first. For example, 15586 is 0x3CE2, so
        // the array becomes [0x3C, 0xE2].
        byte[] activeDimLevelBytes = new byte[2];
        activeDimLevelBytes[1] = (byte)(activeDimLevel & 0xFF);
        activeDimLevelBytes[0] = (byte)((activeDimLevel >> 8) & 0xFF);
        UnlockMemoryBank(351, node);
        WriteMemoryBank(351, 7, activeDimLevelBytes, node);
        LockMemoryBank(351, node);
    }

    protected override void ReceiveActiveDimLevel(CommunicationMessage message)
    {
        // Rebuilds the big-endian value from the high byte at index 0 and the low byte at index 1.
        // For example, [0x3C, 0xE2] gives 60 × 256 + 226 = 15586.
        _activeDimLevel = (message.Data[0] << 8) + message.Data[1];
        AddActiveDimLevelRow(_activeDimLevel);
    }

    protected override void ApplyInactiveDimLevel(NetworkNode node)
    {
        // Offset 9 follows directly after the two-byte active dim level at offsets 7–8.
        ReadMemoryBank(351, 9, 2, value => ReceiveInactiveDimLevel(value), node);
    }

    protected override void ApplyInactiveDimLevelWrite(int inactiveDimLevel, NetworkNode node)
    {
        if (!(inactiveDimLevel >= 0 && inactiveDimLevel <= 15586))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Inactive dim level", "1..15586"));
        }

        byte[] inactiveDimLevelBytes = new byte[2];
        inactiveDimLevelBytes[1] = (byte)(inactiveDimLevel & 0xFF);
        inactiveDimLevelBytes[0] = (byte)((inactiveDimLevel >> 8) & 0xFF);
        UnlockMemoryBank(351, node);
        WriteMemoryBank(351, 9, inactiveDimLevelBytes, node);
        LockMemoryBank(351, node);
    }

    protected override void ReceiveInactiveDimLevel(CommunicationMessage message)
    {
        // Decoded the same big-endian way as the active dim level.
        _inactiveDimLevel = (message.Data[0] << 8) + message.Data[1];
        AddInactiveDimLevelRow(_inactiveDimLevel);
    }

    protected override void ApplyPolarity(NetworkNode node)
    {
        // Polarity sits at offset 3, ahead of the other settings in this bank.
        ReadMemoryBank(351, 3, 1, value => ReceivePolarity(value), node);
    }

    protected override void ApplyPolarityWrite(int polarity, NetworkNode node)
    {
        // Only the exact values 0 and 1 are accepted.
        if (!(polarity == 0 || polarity == 1))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Polarity", "0..1"));
        }

        byte polarityByte = (byte)polarity;
        UnlockMemoryBank(351, node);
        WriteMemoryBank(351, 3, new byte[] { polarityByte }, node);
        LockMemoryBank(351, node);
    }

    protected override void ReceivePolarity(CommunicationMessage message)
    {
        _polarity = message.Data[0];
        AddPolarityRow(_polarity);
    }

    protected override void ApplyFadeOnTime(NetworkNode node)
    {
        // Fade on time is a single byte at offset 14. Offsets 11 to 13 are not touched by this
        // script.
        ReadMemoryBank(351, 14, 1, value => ReceiveFadeOnTime(value), node);
    }

    protected override void ApplyFadeOnTimeWrite(int fadeOnTime, NetworkNode node)
    {
        // Accepts 0 through 14, which fits in one byte unchanged.
        if (!(fadeOnTime >= 0 && fadeOnTime <= 14))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Fade on time", "2..14"));
        }

        byte fadeOnTimeByte = (byte)fadeOnTime;
        UnlockMemoryBank(351, node);
        WriteMemoryBank(351, 14, new byte[] { fadeOnTimeByte }, node);
        LockMemoryBank(351, node);
    }

    protected override void ReceiveFadeOnTime(CommunicationMessage message)
    {
        _fadeOnTime = message.Data[0];
        AddFadeOnTimeRow(_fadeOnTime);
    }

    protected override void ApplyHoldOffDelay(NetworkNode node)
    {
        ReadMemoryBank(351, 16, 2, value => ReceiveHoldOffDelay(value), node);
    }

    protected override void ApplyHoldOffDelayWrite(int holdOffDelay, NetworkNode node)
    {
        // The largest accepted value, 16363, is 0x3FEB and is written as [0x3F, 0xEB].
        if (!(holdOffDelay >= 0 && holdOffDelay <= 16363))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Hold off delay", "2..16363"));
        }

        byte[] holdOffDelayBytes = new byte[2];
        holdOffDelayBytes[1] = (byte)(holdOffDelay & 0xFF);
        holdOffDelayBytes[0] = (byte)((holdOffDelay >> 8) & 0xFF);
        UnlockMemoryBank(351, node);
        WriteMemoryBank(351, 16, holdOffDelayBytes, node);
        LockMemoryBank(351, node);
    }

    protected override void ReceiveHoldOffDelay(CommunicationMessage message)
    {
        // The high byte comes from offset 16 and the low byte from offset 17.
        _holdOffDelay = (message.Data[0] << 8) + message.Data[1];
        AddHoldOffDelayRow(_holdOffDelay);
    }

    protected override void ApplyFadeOffTime(NetworkNode node)
    {
        ReadMemoryBank(351, 18, 1, value => ReceiveFadeOffTime(value), node);
    }

    protected override void ApplyFadeOffTimeWrite(int fadeOffTime, NetworkNode node)
    {
        // Uses the same 0 to 14 range as the fade on time.
        if (!(fadeOffTime >= 0 && fadeOffTime <= 14))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Fade off time", "2..14"));
        }

        byte fadeOffTimeByte = (byte)fadeOffTime;
        UnlockMemoryBank(351, node);
        WriteMemoryBank(351, 18, new byte[] { fadeOffTimeByte }, node);
        LockMemoryBank(351, node);
    }

    protected override void ReceiveFadeOffTime(CommunicationMessage message)
    {
        _fadeOffTime = message.Data[0];
        AddFadeOffTimeRow(_fadeOffTime);
    }

    protected override void ApplySwitchOffDelay(NetworkNode node)
    {
        // Reads two bytes at offsets 19 and 20, just after the one-byte fade off time at offset
        // 18.
        ReadMemoryBank(351, 19, 2, value => ReceiveSwitchOffDelay(value), node);
    }

    protected override void ApplySwitchOffDelayWrite(int switchOffDelay, NetworkNode node)
    {
        // Uses the same 0 to 16363 limit as the hold off delay.
        if (!(switchOffDelay >= 0 && switchOffDelay <= 16363))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Switch off delay", "2..16363"));
        }

        byte[] switchOffDelayBytes = new byte[2];
        switchOffDelayBytes[1] = (byte)(switchOffDelay & 0xFF);
        switchOffDelayBytes[0] = (byte)((switchOffDelay >> 8) & 0xFF);
        UnlockMemoryBank(351, node);
        WriteMemoryBank(351, 19, switchOffDelayBytes, node);
        LockMemoryBank(351, node);
    }

    protected override void ReceiveSwitchOffDelay(CommunicationMessage message)
    {
        // For example, [0x00, 0x0A] decodes to 10.
        _switchOffDelay = (message.Data[0] << 8) + message.Data[1];
        AddSwitchOffDelayRow(_switchOffDelay);
    }

    protected override void ApplyEnableOutputOff(NetworkNode node)
    {
        // Reads the last byte this script uses, at offset 21.
        ReadMemoryBank(351, 21, 1, value => ReceiveEnableOutputOff(value), node);
    }

    protected override void ApplyEnableOutputOffWrite(bool enableOutputOff, NetworkNode node)
    {
        byte enableOutputOffByte = (byte)(enableOutputOff ? 1 : 0);
        UnlockMemoryBank(351, node);
        WriteMemoryBank(351, 21, new byte[] { enableOutputOffByte }, node);
        LockMemoryBank(351, node);
    }

    protected override void ReceiveEnableOutputOff(CommunicationMessage message)
    {
        // Like the enabled flag, any nonzero byte is read as true.
        _enableOutputOff = message.Data[0] > 0;
        AddEnableOutputOffRow(_enableOutputOff);
    }
}
