/// <summary>
/// Keeps one single-column DataTable per lighting setting in the shared FeatureData map, and routes
/// every read or write of a setting through the base class's action queue. For each of the ten
/// settings, a Request method first empties that setting's table. It then queues a closure that
/// calls the matching abstract Apply method with the node and, for writes, the value captured at
/// call time. Derived classes implement the Apply and Receive members that do the actual exchange,
/// and fill the tables through the protected Add*Row helpers. The constructor creates every table,
/// so all later lookups by setting name find one.
/// </summary>
internal abstract class LightingFeatureScript : FeatureGenerics.Scripts.FeatureScript
{
    /// <summary>
    /// Read hook for the Enabled setting: it runs from the closure queued by RequestEnabled, with
    /// the same node that was passed to that request.
    /// </summary>
    protected abstract void ApplyEnabled(NetworkLayout.NetworkNode node);
    /// <summary>
    /// Write hook: it receives the value captured when RequestEnabledWrite was called, not whatever
    /// value is current when the queued action runs.
    /// </summary>
    protected abstract void ApplyEnabledWrite(bool enabled, NetworkLayout.NetworkNode node);
    /// <summary>
    /// Takes a CommunicationMessage instead of a node; the Receive members are not invoked within
    /// this class, so derived or other code decides when they run.
    /// </summary>
    protected abstract void ReceiveEnabled(CommLayerInterface.CommunicationMessage message);
    /// <summary>
    /// The same three-member pattern repeats for every setting below: a read Apply, a write Apply
    /// taking the value first, and a Receive. Enabled and EnableOutputOff carry bool, and the other
    /// eight carry int.
    /// </summary>
    protected abstract void ApplyMode(NetworkLayout.NetworkNode node);
    protected abstract void ApplyModeWrite(int mode, NetworkLayout.NetworkNode node);
    protected abstract void ReceiveMode(CommLayerInterface.CommunicationMessage message);
    protected abstract void ApplyActiveDimLevel(NetworkLayout.NetworkNode node);
    protected abstract void ApplyActiveDimLevelWrite(int activeDimLevel, NetworkLayout.NetworkNode node);
    protected abstract void ReceiveActiveDimLevel(CommLayerInterface.CommunicationMessage message);
    protected abstract void ApplyInactiveDimLevel(NetworkLayout.NetworkNode node);
    protected abstract void ApplyInactiveDimLevelWrite(int inactiveDimLevel, NetworkLayout.NetworkNode node);
    protected abstract void ReceiveInactiveDimLevel(CommLayerInterface.CommunicationMessage message);
    protected abstract void ApplyPolarity(NetworkLayout.NetworkNode node);
    protected abstract void ApplyPolarityWrite(int polarity, NetworkLayout.NetworkNode node);
    protected abstract void ReceivePolarity(CommLayerInterface.CommunicationMessage message);
    protected abstract void ApplyFadeOnTime(NetworkLayout.NetworkNode node);
    protected abstract void ApplyFadeOnTimeWrite(int fadeOnTime, NetworkLayout.NetworkNode node);
    protected abstract void ReceiveFadeOnTime(CommLayerInterface.CommunicationMessage message);
    protected abstract void ApplyHoldOffDelay(NetworkLayout.NetworkNode node);
    protected abstract void ApplyHoldOffDelayWrite(int holdOffDelay, NetworkLayout.NetworkNode node);
    protected abstract void ReceiveHoldOffDelay(CommLayerInterface.CommunicationMessage message);
    protected abstract void ApplyFadeOffTime(NetworkLayout.NetworkNode node);
    protected abstract void ApplyFadeOffTimeWrite(int fadeOffTime, NetworkLayout.NetworkNode node);
    protected abstract void ReceiveFadeOffTime(CommLayerInterface.CommunicationMessage message);
    protected abstract void ApplySwitchOffDelay(NetworkLayout.NetworkNode node);
    protected abstract void ApplySwitchOffDelayWrite(int switchOffDelay, NetworkLayout.NetworkNode node);
    protected abstract void ReceiveSwitchOffDelay(CommLayerInterface.CommunicationMessage message);
    protected abstract void ApplyEnableOutputOff(NetworkLayout.NetworkNode node);
    /// <summary>
    /// Bool like Enabled; its table column is typed bool, so rows added through
    /// AddEnableOutputOffRow must be convertible to bool.
    /// </summary>
    protected abstract void ApplyEnableOutputOffWrite(bool enableOutputOff, NetworkLayout.NetworkNode node);
    protected abstract void ReceiveEnableOutputOff(CommLayerInterface.CommunicationMessage message);

    /// <summary>
    /// Creates all ten tables up front, so every Request and Add*Row call can index FeatureData by
    /// setting name without a missing-key failure. The second base argument is passed as null.
    /// </summary>
    protected LightingFeatureScript(CommLayer.ICommunicationManager commManager)
        : base(commManager, null)
    {
        // Each table's TableName, its single column name and its FeatureData key are the same
        // Zenmetix constant, so one string locates both the table and its value column.
        var enabledTable = new System.Data.DataTable(Utility.FeatureSet.Zenmetix.Enabled);
        // The column type fixes what Rows.Add accepts: DataTable throws for values that cannot
        // convert to the column type. The row helpers' parameter types must therefore stay in step
        // with these column types.
        enabledTable.Columns.Add(Utility.FeatureSet.Zenmetix.Enabled, typeof(bool));
        // Adding the table to FeatureData here is what makes the later indexer lookups succeed;
        // changing a key constant changes the table name, the column name and the lookup together.
        this.FeatureData.Add(Utility.FeatureSet.Zenmetix.Enabled, enabledTable);

        var modeTable = new System.Data.DataTable(Utility.FeatureSet.Zenmetix.Mode);
        // Mode and the next seven settings use int columns; only Enabled and EnableOutputOff use
        // bool.
        modeTable.Columns.Add(Utility.FeatureSet.Zenmetix.Mode, typeof(int));
        this.FeatureData.Add(Utility.FeatureSet.Zenmetix.Mode, modeTable);

        var activeDimLevelTable = new System.Data.DataTable(Utility.FeatureSet.Zenmetix.ActiveDimLevel);
        activeDimLevelTable.Columns.Add(Utility.FeatureSet.Zenmetix.ActiveDimLevel, typeof(int));
        this.FeatureData.Add(Utility.FeatureSet.Zenmetix.ActiveDimLevel, activeDimLevelTable);

        var inactiveDimLevelTable = new System.Data.DataTable(Utility.FeatureSet.Zenmetix.InactiveDimLevel);
        inactiveDimLevelTable.Columns.Add(Utility.FeatureSet.Zenmetix.InactiveDimLevel, typeof(int));
        this.FeatureData.Add(Utility.FeatureSet.Zenmetix.InactiveDimLevel, inactiveDimLevelTable);

        var polarityTable = new System.Data.DataTable(Utility.FeatureSet.Zenmetix.Polarity);
        polarityTable.Columns.Add(Utility.FeatureSet.Zenmetix.Polarity, typeof(int));
        this.FeatureData.Add(Utility.FeatureSet.Zenmetix.Polarity, polarityTable);

        var fadeOnTimeTable = new System.Data.DataTable(Utility.FeatureSet.Zenmetix.FadeOnTime);
        fadeOnTimeTable.Columns.Add(Utility.FeatureSet.Zenmetix.FadeOnTime, typeof(int));
        this.FeatureData.Add(Utility.FeatureSet.Zenmetix.FadeOnTime, fadeOnTimeTable);

        var holdOffDelayTable = new System.Data.DataTable(Utility.FeatureSet.Zenmetix.HoldOffDelay);
        holdOffDelayTable.Columns.Add(Utility.FeatureSet.Zenmetix.HoldOffDelay, typeof(int));
        this.FeatureData.Add(Utility.FeatureSet.Zenmetix.HoldOffDelay, holdOffDelayTable);

        var fadeOffTimeTable = new System.Data.DataTable(Utility.FeatureSet.Zenmetix.FadeOffTime);
        fadeOffTimeTable.Columns.Add(Utility.FeatureSet.Zenmetix.FadeOffTime, typeof(int));
        this.FeatureData.Add(Utility.FeatureSet.Zenmetix.FadeOffTime, fadeOffTimeTable);

        var switchOffDelayTable = new System.Data.DataTable(Utility.FeatureSet.Zenmetix.SwitchOffDelay);
        switchOffDelayTable.Columns.Add(Utility.FeatureSet.Zenmetix.SwitchOffDelay, typeof(int));
        this.FeatureData.Add(Utility.FeatureSet.Zenmetix.SwitchOffDelay, switchOffDelayTable);

        // Last table; like Enabled it is bool-typed, which matches the bool parameter of
        // AddEnableOutputOffRow and RequestEnableOutputOffWrite.
        var enableOutputOffTable = new System.Data.DataTable(Utility.FeatureSet.Zenmetix.EnableOutputOff);
        enableOutputOffTable.Columns.Add(Utility.FeatureSet.Zenmetix.EnableOutputOff, typeof(bool));
        this.FeatureData.Add(Utility.FeatureSet.Zenmetix.EnableOutputOff, enableOutputOffTable);
    }

    /// <summary>
    /// Starts a read of the Enabled setting. Example: calling it with node N empties the Enabled
    /// table at once, then queues a closure that will call ApplyEnabled(N), tagged with the Enabled
    /// key and Read status.
    /// </summary>
    internal void RequestEnabled(NetworkLayout.NetworkNode node)
    {
        // Clearing before queueing removes rows left by any earlier read or write, so the table
        // holds only rows added after this request. The clear happens immediately, whereas
        // ApplyEnabled runs only when the queued closure is invoked.
        this.FeatureData[Utility.FeatureSet.Zenmetix.Enabled].Clear();
        // The lambda captures node, so the Apply hook gets the node given to this call even if it
        // runs later.
        this.QueueAction(() => this.ApplyEnabled(node), Utility.FeatureSet.Zenmetix.Enabled, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Same shape as RequestEnabled, but with Write status and with the value to send captured in
    /// the closure.
    /// </summary>
    internal void RequestEnabledWrite(bool enabled, NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.Enabled].Clear();
        // Both enabled and node are captured per call; a second RequestEnabledWrite queues a
        // separate closure with its own value rather than changing the first one.
        this.QueueAction(() => this.ApplyEnabledWrite(enabled, node), Utility.FeatureSet.Zenmetix.Enabled, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void RequestMode(NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.Mode].Clear();
        this.QueueAction(() => this.ApplyMode(node), Utility.FeatureSet.Zenmetix.Mode, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Example: RequestModeWrite(3, N) empties the Mode table and queues a closure that will call
    /// ApplyModeWrite(3, N) under the Mode key with Write status.
    /// </summary>
    internal void RequestModeWrite(int mode, NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.Mode].Clear();
        this.QueueAction(() => this.ApplyModeWrite(mode, node), Utility.FeatureSet.Zenmetix.Mode, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// The remaining Request pairs repeat the Enabled pattern for each setting. Each one clears
    /// only its own table, so requests for different settings do not disturb each other's rows.
    /// </summary>
    internal void RequestActiveDimLevel(NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.ActiveDimLevel].Clear();
        this.QueueAction(() => this.ApplyActiveDimLevel(node), Utility.FeatureSet.Zenmetix.ActiveDimLevel, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    internal void RequestActiveDimLevelWrite(int activeDimLevel, NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.ActiveDimLevel].Clear();
        this.QueueAction(() => this.ApplyActiveDimLevelWrite(activeDimLevel, node), Utility.FeatureSet.Zenmetix.ActiveDimLevel, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void RequestInactiveDimLevel(NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.InactiveDimLevel].Clear();
        this.QueueAction(() => this.ApplyInactiveDimLevel(node), Utility.FeatureSet.Zenmetix.InactiveDimLevel, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    internal void RequestInactiveDimLevelWrite(int inactiveDimLevel, NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.InactiveDimLevel].Clear();
        this.QueueAction(() => this.ApplyInactiveDimLevelWrite(inactiveDimLevel, node), Utility.FeatureSet.Zenmetix.InactiveDimLevel, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Polarity is stored as int, not bool, so any integer passes unchanged to ApplyPolarityWrite
    /// and the Polarity column.
    /// </summary>
    internal void RequestPolarity(NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.Polarity].Clear();
        this.QueueAction(() => this.ApplyPolarity(node), Utility.FeatureSet.Zenmetix.Polarity, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    internal void RequestPolarityWrite(int polarity, NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.Polarity].Clear();
        this.QueueAction(() => this.ApplyPolarityWrite(polarity, node), Utility.FeatureSet.Zenmetix.Polarity, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// FadeOnTime, HoldOffDelay, FadeOffTime and SwitchOffDelay are int settings handled the same
    /// way. This class applies no unit or range to them, so values reach the Apply hooks exactly as
    /// passed.
    /// </summary>
    internal void RequestFadeOnTime(NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.FadeOnTime].Clear();
        this.QueueAction(() => this.ApplyFadeOnTime(node), Utility.FeatureSet.Zenmetix.FadeOnTime, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    internal void RequestFadeOnTimeWrite(int fadeOnTime, NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.FadeOnTime].Clear();
        this.QueueAction(() => this.ApplyFadeOnTimeWrite(fadeOnTime, node), Utility.FeatureSet.Zenmetix.FadeOnTime, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void RequestHoldOffDelay(NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.HoldOffDelay].Clear();
        this.QueueAction(() => this.ApplyHoldOffDelay(node), Utility.FeatureSet.Zenmetix.HoldOffDelay, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    internal void RequestHoldOffDelayWrite(int holdOffDelay, NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.HoldOffDelay].Clear();
        this.QueueAction(() => this.ApplyHoldOffDelayWrite(holdOffDelay, node), Utility.FeatureSet.Zenmetix.HoldOffDelay, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void RequestFadeOffTime(NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.FadeOffTime].Clear();
        this.QueueAction(() => this.ApplyFadeOffTime(node), Utility.FeatureSet.Zenmetix.FadeOffTime, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    internal void RequestFadeOffTimeWrite(int fadeOffTime, NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.FadeOffTime].Clear();
        this.QueueAction(() => this.ApplyFadeOffTimeWrite(fadeOffTime, node), Utility.FeatureSet.Zenmetix.FadeOffTime, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void RequestSwitchOffDelay(NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.SwitchOffDelay].Clear();
        this.QueueAction(() => this.ApplySwitchOffDelay(node), Utility.FeatureSet.Zenmetix.SwitchOffDelay, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    internal void RequestSwitchOffDelayWrite(int switchOffDelay, NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.SwitchOffDelay].Clear();
        this.QueueAction(() => this.ApplySwitchOffDelayWrite(switchOffDelay, node), Utility.FeatureSet.Zenmetix.SwitchOffDelay, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    internal void RequestEnableOutputOff(NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.EnableOutputOff].Clear();
        this.QueueAction(() => this.ApplyEnableOutputOff(node), Utility.FeatureSet.Zenmetix.EnableOutputOff, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Last of the pairs; the key, the cleared table, the hook and the status must all refer to the
    /// same setting, or one table would be cleared while work is queued for another.
    /// </summary>
    internal void RequestEnableOutputOffWrite(bool enableOutputOff, NetworkLayout.NetworkNode node)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.EnableOutputOff].Clear();
        this.QueueAction(() => this.ApplyEnableOutputOffWrite(enableOutputOff, node), Utility.FeatureSet.Zenmetix.EnableOutputOff, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Row helpers for derived classes: each appends one row holding a single value to its
    /// setting's table, so several calls after one request leave several rows.
    /// </summary>
    protected void AddEnabledRow(bool enabled)
    {
        // Rows.Add with one argument fills the table's only column; a value that cannot convert to
        // bool makes DataTable throw.
        this.FeatureData[Utility.FeatureSet.Zenmetix.Enabled].Rows.Add(enabled);
    }

    /// <summary>
    /// Int-typed helpers like this pass the value straight into the int column. For example,
    /// AddModeRow(2) after RequestMode leaves the Mode table with exactly one row containing 2.
    /// </summary>
    protected void AddModeRow(int mode)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.Mode].Rows.Add(mode);
    }

    protected void AddActiveDimLevelRow(int activeDimLevel)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.ActiveDimLevel].Rows.Add(activeDimLevel);
    }

    protected void AddInactiveDimLevelRow(int inactiveDimLevel)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.InactiveDimLevel].Rows.Add(inactiveDimLevel);
    }

    protected void AddPolarityRow(int polarity)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.Polarity].Rows.Add(polarity);
    }

    protected void AddFadeOnTimeRow(int fadeOnTime)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.FadeOnTime].Rows.Add(fadeOnTime);
    }

    protected void AddHoldOffDelayRow(int holdOffDelay)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.HoldOffDelay].Rows.Add(holdOffDelay);
    }

    protected void AddFadeOffTimeRow(int fadeOffTime)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.FadeOffTime].Rows.Add(fadeOffTime);
    }

    protected void AddSwitchOffDelayRow(int switchOffDelay)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.SwitchOffDelay].Rows.Add(switchOffDelay);
    }

    /// <summary>
    /// Appends to the bool EnableOutputOff table; the next RequestEnableOutputOff or
    /// RequestEnableOutputOffWrite empties it again.
    /// </summary>
    protected void AddEnableOutputOffRow(bool enableOutputOff)
    {
        this.FeatureData[Utility.FeatureSet.Zenmetix.EnableOutputOff].Rows.Add(enableOutputOff);
    }
}
