/*
 * Declares P/Invoke entry points into PACSDK.dll for the module in one PAC slot: DI low-pass
 * filter queries and setting, DO write and readback, DI read, and DI counter clear. Each call goes
 * straight to the native library with no argument checks.
 */
using System;
using System.Runtime.InteropServices;

namespace LANNOTRA
{
    /// <summary>
    /// The I-8K calls of the PAC SDK (PACSDK.dll).
    /// </summary>
    public class Platform
    {
        [DllImport("PACSDK.dll")]
        public static extern Int32 Has_DI_LPF(Int16 slot);
        [DllImport("PACSDK.dll")]
        public static extern Boolean Read_DI_LPF_Switch(Int16 slot, ref Int16 lpfSwitch);
        /// <summary>
        /// The value comes back through the ref argument, and the Boolean result is marshaled as a
        /// 4-byte Win32 BOOL by default.
        /// </summary>
        [DllImport("PACSDK.dll")]
        public static extern Boolean Read_DI_LPF(Int16 slot, ref Int16 value);
        [DllImport("PACSDK.dll")]
        public static extern Boolean Set_DI_LPF(Int16 slot, UInt16 value);
        [DllImport("PACSDK.dll")]
        public static extern void i8KWriteDO(Int16 slot, Int32 total, UInt32 value);
        [DllImport("PACSDK.dll")]
        public static extern UInt32 i8KReadDO(Int16 slot);
        [DllImport("PACSDK.dll")]
        public static extern UInt32 i8KDI(Int16 slot, Int32 total);
        [DllImport("PACSDK.dll")]
        public static extern Boolean Clear_DI_Cnt(Int16 slot, Int16 channel);
    }
}
