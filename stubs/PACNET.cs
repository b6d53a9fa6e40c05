// Stand-in for PACNET.dll, the .NET wrapper of the PAC SDK: the members that
// frm9KDO calls, each bound to the SDK stand-in stubs/PACSDK.c (libPACSDK.so).
using System;
using System.Runtime.InteropServices;

namespace PACNET
{
    public class UART
    {
        [DllImport("PACSDK.dll", EntryPoint = "uart_Open")]
        public static extern IntPtr Open(string connectionString);
        [DllImport("PACSDK.dll", EntryPoint = "uart_Close")]
        public static extern Boolean Close(IntPtr hPort);
    }

    public class PAC_IO
    {
        [DllImport("PACSDK.dll", EntryPoint = "pac_WriteDO")]
        public static extern Boolean WriteDO(IntPtr hPort, Int32 slot, Int32 total, UInt32 value);
        [DllImport("PACSDK.dll", EntryPoint = "pac_ReadDO")]
        public static extern Boolean ReadDO(IntPtr hPort, Int32 slot, Int32 total, ref UInt32 value);
        [DllImport("PACSDK.dll", EntryPoint = "pac_ReadDI")]
        public static extern Boolean ReadDI(IntPtr hPort, Int32 slot, Int32 total, ref UInt32 value);
        [DllImport("PACSDK.dll", EntryPoint = "pac_RefreshModuleWDT")]
        public static extern Boolean RefreshModuleWDT(IntPtr hPort, Int32 slot);
        [DllImport("PACSDK.dll", EntryPoint = "pac_GetModuleLastOutputSource")]
        public static extern Int16 GetModuleLastOutputSource(IntPtr hPort, Int32 slot);
        [DllImport("PACSDK.dll", EntryPoint = "pac_GetModuleWDTStatus")]
        public static extern Boolean GetModuleWDTStatus(IntPtr hPort, Int32 slot);
        [DllImport("PACSDK.dll", EntryPoint = "pac_SetModuleWDTConfig")]
        public static extern Boolean SetModuleWDTConfig(IntPtr hPort, Int32 slot, Int16 enStatus, Int32 timeout, Int32 overwrite);
        [DllImport("PACSDK.dll", EntryPoint = "pac_WriteModuleSafeValueDO")]
        public static extern Boolean WriteModuleSafeValueDO(IntPtr hPort, Int32 slot, Int32 total, UInt32 value);
        [DllImport("PACSDK.dll", EntryPoint = "pac_ReadModuleSafeValueDO")]
        public static extern Boolean ReadModuleSafeValueDO(IntPtr hPort, Int32 slot, Int32 total, ref UInt32 value);
        [DllImport("PACSDK.dll", EntryPoint = "pac_WriteModulePowerOnValueDO")]
        public static extern Boolean WriteModulePowerOnValueDO(IntPtr hPort, Int32 slot, Int32 total, UInt32 value);
        [DllImport("PACSDK.dll", EntryPoint = "pac_ReadModulePowerOnValueDO")]
        public static extern Boolean ReadModulePowerOnValueDO(IntPtr hPort, Int32 slot, Int32 total, ref UInt32 value);
        [DllImport("PACSDK.dll", EntryPoint = "pac_ResetModuleWDT")]
        public static extern Boolean ResetModuleWDT(IntPtr hPort, Int32 slot);
    }
}
