using System;

namespace LANNOTRA
{
    /// <summary>
    /// The host's part: builds the CIO of one slot from the command line
    /// (ID slot diCh doCh, e.g. 8055 1 8 8) and opens the plug-in for it.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            CIO io = new CIO();
            io.module.ID = args[0];
            io.slotLocate = Int16.Parse(args[1]);
            io.module.diCh = Int32.Parse(args[2]);
            io.module.doCh = Int32.Parse(args[3]);
            IPlugin plugin = new I8KDIO();
            plugin.Execute(io, false);
        }
    }
}
