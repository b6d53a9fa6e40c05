namespace LANNOTRA
{
    /// <summary>
    /// What the configuration program calls on a plug-in: open it for the I/O module in one slot.
    /// </summary>
    public interface IPlugin
    {
        void Execute(CIO io, bool ifOffline);
    }
}
