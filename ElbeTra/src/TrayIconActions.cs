/*
 * Performs one registry or Windows service change chosen by command-line arguments, then exits.
 * Main reads the action name from the first argument, checks the exact argument count for that
 * action, and passes the remaining arguments to RegistryActions or ServiceActions. Unknown
 * actions, wrong counts, unsupported hives and unknown start modes all return quietly with no
 * output. Only a failed service configuration call shows a message box.
 */
using System;
using System.Windows.Forms;
using MsgBox = System.Windows.Forms.MessageBox;
using System.ServiceProcess;
using System.Runtime.InteropServices;
using RegCheck = Microsoft.Win32.RegistryKeyPermissionCheck;
using Reg = Microsoft.Win32.Registry;
using RegKey = Microsoft.Win32.RegistryKey;
using RegHive = Microsoft.Win32.RegistryHive;

namespace ElbeTra {
    static class Program {

        [STAThread]
        static void Main(String[] args) {
            // With no arguments there is nothing to do, so the program ends without error.
            if (args == null || args.Length == 0) {
                return;
            }
            String action = args[0];
            switch (action) {
                case "RegistrySetValue":
                    // Expects action, hive, subkey path, value name and data, for example
                    // RegistrySetValue LocalMachine Software\X Name Data; any other count is
                    // ignored.
                    if (args.Length != 5) {
                        return;
                    }
                    RegistryActions.SetValue(args[1], args[2], args[3], args[4]);
                    break;

                case "RegistryDeleteValue":
                    // Same layout as RegistrySetValue, minus the value data.
                    if (args.Length != 4) {
                        return;
                    }
                    RegistryActions.DeleteValue(args[1], args[2], args[3]);
                    break;

                case "ServiceSetStartMode":
                    // Expects the action, a service name and one start mode word.
                    if (args.Length != 3) {
                        return;
                    }
                    ServiceActions.SetStartMode(args[1], args[2]);
                    break;

                default:
                    break;
            }
        }
    }

    public class RegistryActions {
        public static void SetValue(String rootKey, String subKeyStr, String valueName, String value) {
            RegHive rootKeyEnum;
            // Enum.TryParse is case-sensitive here, so "LocalMachine" parses but "localmachine"
            // does not; a string that fails to parse makes the method do nothing.
            if (Enum.TryParse<RegHive>(rootKey, out rootKeyEnum)) {
                RegKey baseKey;
                // Only LocalMachine maps to a key; every other parsed hive returns without a
                // change.
                switch (rootKeyEnum) {
                    case RegHive.LocalMachine:
                        baseKey = Reg.LocalMachine;
                        break;
                    default:
                        return;
                }
                // The subkey is opened writable so the write can succeed; because the data is a
                // string, SetValue stores it as REG_SZ.
                using (RegKey subKey = baseKey.OpenSubKey(subKeyStr, RegCheck.ReadWriteSubTree)) {
                    subKey.SetValue(valueName, value);
                }
                // Flush asks the hive to write pending changes to disk before the short-lived
                // process exits.
                baseKey.Flush();
            }
        }

        public static void DeleteValue(String rootKey, String subKeyStr, String valueName) {
            RegHive rootKeyEnum;
            if (Enum.TryParse<RegHive>(rootKey, out rootKeyEnum)) {
                RegKey baseKey;
                switch (rootKeyEnum) {
                    case RegHive.LocalMachine:
                        baseKey = Reg.LocalMachine;
                        break;
                    default:
                        return;
                }
                using (RegKey subKey = baseKey.OpenSubKey(subKeyStr, RegCheck.ReadWriteSubTree)) {
                    // If the named value does not exist, RegistryKey.DeleteValue(string) throws
                    // ArgumentException, and nothing here catches it.
                    subKey.DeleteValue(valueName);
                }
                baseKey.Flush();
            }
        }
    }

    public class ServiceActions {
        /*
         * https://msdn.microsoft.com/en-us/library/windows/desktop/ms683929(v=vs.85).aspx
         */
        public const uint SERVICE_NO_CHANGE = 0xFFFFFFFF;

        /*
         * https://msdn.microsoft.com/en-us/library/windows/desktop/ms683929(v=vs.85).aspx
         */
        public const uint SERVICE_BOOT_START = 0x00000000;
        /// <summary>
        /// Start-type codes for the nStartType argument; SetStartMode uses only the auto, demand
        /// and disabled codes.
        /// </summary>
        public const uint SERVICE_SYSTEM_START = 0x00000001;
        public const uint SERVICE_AUTO_START = 0x00000002;
        public const uint SERVICE_DEMAND_START = 0x00000003;
        public const uint SERVICE_DISABLED = 0x00000004;

        /*
         * https://msdn.microsoft.com/en-us/library/windows/desktop/ms683929(v=vs.85).aspx
         */
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern Boolean ChangeServiceConfig(
            SafeHandle hService,
            UInt32 nServiceType,
            UInt32 nStartType,
            UInt32 nErrorControl,
            String lpBinaryPathName,
            String lpLoadOrderGroup,
            IntPtr lpdwTagId,
            [In] char[] lpDependencies,
            String lpServiceStartName,
            String lpPassword,
            String lpDisplayName);

        public static void SetStartMode(String serviceName, String startMode) {
            UInt32 startType;
            // Maps "Automatic" to 2, "Manual" to 3 and "Disabled" to 4; any other text, including
            // other casing, returns before the service is touched.
            switch (startMode) {
                case "Automatic":
                    startType = SERVICE_AUTO_START;
                    break;
                case "Manual":
                    startType = SERVICE_DEMAND_START;
                    break;
                case "Disabled":
                    startType = SERVICE_DISABLED;
                    break;
                default:
                    return;
            }
            // ServiceHandle supplies the native handle for the P/Invoke call, and the using block
            // disposes the controller afterwards.
            using (ServiceController service = new ServiceController(serviceName)) {
                // Passing SERVICE_NO_CHANGE for type and error control, and null or zero for every
                // path, name and pointer, leaves those settings as they are, so only the start
                // type changes.
                Boolean result = ChangeServiceConfig(
                        service.ServiceHandle,
                        SERVICE_NO_CHANGE,
                        startType,
                        SERVICE_NO_CHANGE,
                        null,
                        null,
                        IntPtr.Zero,
                        null,
                        null,
                        null,
                        null);
                // A false return means the start type was not changed; a modal error box is shown,
                // then Main returns.
                if (!result) {
                    MsgBox.Show("ChangeServiceConfig() failed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
