using System;

namespace LANNOTRA
{
    /// <summary>
    /// The program's event log: each event is one line on the console.
    /// </summary>
    public static class EventCenter
    {
        public static void Raise(string message, string detail)
        {
            Console.WriteLine(message + ": " + detail);
        }

        public static void ActivatedEvent(string ID, IntPtr handle)
        {
            Console.WriteLine(ID + " activated: window 0x" + handle.ToString("X"));
        }
    }
}
