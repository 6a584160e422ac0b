/*
 * Runs ElbeTra.exe from the test output folder under mono with registry commands, then reads the
 * Mode value under a LocalMachine test key to check what the process wrote or deleted.
 */
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace NetSpk.Tests
{
    /// <summary>
    /// Runs ElbeTra as a program under Mono, whose registry keeps LocalMachine in files.
    /// </summary>
    public class ElbeTraTests
    {
        const string KeyPath = @"SOFTWARE\NetSpkTests\ElbeTra";

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before each one; CreateSubKey
        /// also makes sure the key exists, which ReadMode needs because it opens the key without
        /// creating it.
        /// </summary>
        public ElbeTraTests()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath))
            {
                key.DeleteValue("Mode", false);
            }
        }

        static void RunElbeTra(string arguments)
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(ElbeTraTests).Assembly.Location), "ElbeTra.exe");
            using (Process process = Process.Start(new ProcessStartInfo("mono", "'" + exe + "' " + arguments) { UseShellExecute = false }))
            {
                // Waiting for the exit means the registry write is finished before ReadMode looks.
                process.WaitForExit();
            }
        }

        static object ReadMode()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyPath))
            {
                // Null when the value is absent, which the tests expect after a delete or a
                // rejected command.
                return key.GetValue("Mode");
            }
        }

        [Fact]
        public void RegistrySetValueThenDeleteValue_UnderAnExistingKey()
        {
            RunElbeTra(@"RegistrySetValue LocalMachine 'SOFTWARE\NetSpkTests\ElbeTra' Mode Silent");
            object set = ReadMode();
            RunElbeTra(@"RegistryDeleteValue LocalMachine 'SOFTWARE\NetSpkTests\ElbeTra' Mode");

            Assert.Equal("Silent", set);
            Assert.Null(ReadMode());
        }

        [Fact]
        public void WrongArgumentCountOrAnotherHive_ChangesNothing()
        {
            // The first command lacks the value and the second names CurrentUser, so the
            // LocalMachine value must stay absent.
            RunElbeTra(@"RegistrySetValue LocalMachine 'SOFTWARE\NetSpkTests\ElbeTra' Mode");
            RunElbeTra(@"RegistrySetValue CurrentUser 'SOFTWARE\NetSpkTests\ElbeTra' Mode Silent");

            Assert.Null(ReadMode());
        }
    }
}
