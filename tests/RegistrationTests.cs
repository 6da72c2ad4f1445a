/*
 * Runs the example host's Main with /register and then /uninstall against the current user's
 * Office registry tree. It checks the Excel add-in key and the OPEN values under each version's
 * Excel Options key. OPEN entries that do not name the loader must survive both runs. The loader's
 * entry, whether written by registration or seeded by hand, must be gone after uninstall.
 */
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Registration (regasm's part) and the uninstall clean-up (the installer's part), as the example
    /// host plays them, in the current user's registry.
    /// </summary>
    public class RegistrationTests
    {
        private const string Office = @"Software\Microsoft\Office";
        private const string Loader = "adxloader.SteamCalculator.dll";

        [Fact]
        public void Register_writes_Excels_entries_and_uninstall_removes_only_the_add_ins()
        {
            try
            {
                // OPEN is seeded first, so registration must take the next free name: the loader
                // lands in OPEN1 and the existing OPEN is not overwritten.
                Registry.CurrentUser.CreateSubKey(Office + @"\12.0\Excel\Options").SetValue("OPEN", "/R \"Other.xll\"");
                ExampleHost.HostWindow.Main(new[] { "/register" });

                RegistryKey addin = Registry.CurrentUser.OpenSubKey(Office + @"\Excel\Addins\SteamCalculator.COMAddinModule");
                Assert.Equal(3, addin.GetValue("LoadBehavior"));
                Assert.Equal("SteamCalculator", addin.GetValue("FriendlyName"));
                Assert.Equal("Steam properties calculator Excel add-in", addin.GetValue("Description"));
                RegistryKey options12 = Registry.CurrentUser.OpenSubKey(Office + @"\12.0\Excel\Options");
                Assert.EndsWith(Loader + "\"", (string)options12.GetValue("OPEN1"));

                // The 9.0 key is seeded with the loader in OPEN, while 12.0 has it in OPEN1.
                // Uninstall must therefore tell entries apart by value, and must leave OPEN2 under
                // its own name.
                RegistryKey options9 = Registry.CurrentUser.CreateSubKey(Office + @"\9.0\Excel\Options");
                options9.SetValue("OPEN", "/R \"C:\\Program Files\\Steam Calculator\\" + Loader + "\"");
                options9.SetValue("OPEN2", "/R \"Another.xll\"");
                ExampleHost.HostWindow.Main(new[] { "/uninstall" });

                Assert.Null(Registry.CurrentUser.OpenSubKey(Office + @"\Excel\Addins\SteamCalculator.COMAddinModule"));
                options12 = Registry.CurrentUser.OpenSubKey(Office + @"\12.0\Excel\Options");
                Assert.Equal(new[] { "OPEN" }, options12.GetValueNames());
                Assert.Equal("/R \"Other.xll\"", options12.GetValue("OPEN"));
                options9 = Registry.CurrentUser.OpenSubKey(Office + @"\9.0\Excel\Options");
                Assert.Equal(new[] { "OPEN2" }, options9.GetValueNames());
            }
            finally
            {
                // The false argument suppresses the exception when the tree is already absent, for
                // example if the test failed before anything was written.
                Registry.CurrentUser.DeleteSubKeyTree(Office, false);
            }
        }
    }
}
