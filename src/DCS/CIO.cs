namespace LANNOTRA
{
    /// <summary>
    /// The I/O module found in one slot of the PAC.
    /// </summary>
    public class CIO
    {
        public CModule module = new CModule();
        public short slotLocate;
    }

    /// <summary>
    /// A module's name and its DI and DO channel counts.
    /// </summary>
    public class CModule
    {
        public string ID;
        public int diCh;
        public int doCh;
    }
}
