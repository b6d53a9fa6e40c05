using System;
using System.Windows.Forms;

namespace LANNOTRA
{
    public class I8KDIO : IPlugin
    {
        /// <summary>
        /// Picks the dialog from the module ID's first two characters; ifOffline is unused and
        /// other prefixes do nothing.
        /// </summary>
        public void Execute(CIO io, bool ifOffline)
        {
            try
            {
                // IDs shorter than two characters make Substring throw, which lands in the catch.
                if (io.module.ID.Substring(0, 2) == "80")
                {
                    frm8KDIO o8KIO = new frm8KDIO(io);
                    if (o8KIO.ShowDialog() == DialogResult.OK) { o8KIO.Text = io.module.ID + "====Slot[" + io.slotLocate + "]"; }
                    // A modal form isn't disposed when it closes, so it is disposed here
                    // explicitly.
                    o8KIO.Dispose();
                }
                else if (io.module.ID.Substring(0, 2) == "90")
                {
                    frm9KDO o9KIO = new frm9KDO(io);
                    if (o9KIO.ShowDialog() == DialogResult.OK) { o9KIO.Text = io.module.ID + "====Slot[" + io.slotLocate + "]"; }
                    o9KIO.Dispose();
                }
            }
            catch (Exception e) { EventCenter.Raise(io.module.ID + " Load Form Failed", e.Message); }
        }
    }
}
