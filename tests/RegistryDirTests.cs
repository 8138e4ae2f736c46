/*
 * These xUnit tests check RegistryDir against the registry. xUnit builds a new instance for each
 * test, so the constructor runs Host.Main first every time and recreates the menu, Run and version
 * keys. Each test does a set, read and delete round trip, then repeats the delete. An exception
 * fails the test, so this proves that removing something already absent is harmless.
 */
using Library;
using Xunit;

namespace Tests
{
    public class RegistryDirTests
    {
        public RegistryDirTests()
        {
            Stubs.Host.Main(new[] { "6.3", "Windows 10 Pro" });
        }

        [Fact]
        public void AutostartRunsStoredUpdaterAndIsRemovedWhenOff()
        {
            // Expected form: the stored path in double quotes, then " -show false".
            RegistryDir.Set("UpdaterPath", "/opt/Mitanix/Mitanix Updater.exe");
            RegistryDir.AutostartOn();
            Assert.Equal("\"/opt/Mitanix/Mitanix Updater.exe\" -show false", RegistryDir.getAutostartKey().GetValue("Mitanix"));
            RegistryDir.AutostartOff();
            Assert.Null(RegistryDir.getAutostartKey().GetValue("Mitanix"));
            // A second AutostartOff with the value already gone must not throw.
            RegistryDir.AutostartOff();
        }

        [Fact]
        public void AutostartWithoutUpdaterPathQuotesNothing()
        {
            // Even with no stored path, AutostartOn still writes the value. The path is quoted as
            // empty, giving "\"\" -show false".
            RegistryDir.Delete("UpdaterPath");
            RegistryDir.AutostartOn();
            Assert.Equal("\"\" -show false", RegistryDir.getAutostartKey().GetValue("Mitanix"));
        }

        [Fact]
        public void ContextMenuItemsAreCreatedAndDeletedTogether()
        {
            // One item is created with an icon and one without, to cover both overloads.
            RegistryDir.CreateCtxSubKey("Phone", "send-phone", "/opt/Mitanix/phone.ico");
            RegistryDir.CreateCtxSubKey("Tablet", "send-tablet");
            var phone = RegistryDir.GetCtxShell().OpenSubKey("Phone");
            var tablet = RegistryDir.GetCtxShell().OpenSubKey("Tablet");
            // Each item key's default value is its name, and its "command" subkey's default value
            // is the command.
            Assert.Equal("Phone", phone.GetValue(null));
            Assert.Equal("send-phone", phone.OpenSubKey("command").GetValue(null));
            Assert.Equal("/opt/Mitanix/phone.ico", phone.GetValue("icon"));
            Assert.Equal("Tablet", tablet.GetValue(null));
            Assert.Equal("send-tablet", tablet.OpenSubKey("command").GetValue(null));
            // The overload without an icon writes no icon value.
            Assert.Null(tablet.GetValue("icon"));

            RegistryDir.DeleteCtxShell();
            // DeleteCtxShell removes the whole "shell" subkey under the menu key, not only the
            // items inside it.
            Assert.Null(RegistryDir.GetCtxMenu().OpenSubKey("shell"));
            // Deleting again when "shell" no longer exists must not throw.
            RegistryDir.DeleteCtxShell();
        }

        [Fact]
        public void ContextMenuValueIsSetAndDeleted()
        {
            RegistryDir.SetCtxMenu("MUIVerb", "Mitanix");
            Assert.Equal("Mitanix", RegistryDir.GetCtxMenu().GetValue("MUIVerb"));
            RegistryDir.DeleteCtxMenu("MUIVerb");
            Assert.Null(RegistryDir.GetCtxMenu().GetValue("MUIVerb"));
            // Deleting an absent menu value must not throw.
            RegistryDir.DeleteCtxMenu("MUIVerb");
        }

        [Fact]
        public void AppValuesAreStoredByName()
        {
            RegistryDir.Set("Token", "abc");
            Assert.Equal("abc", RegistryDir.Get("Token"));
            RegistryDir.Delete("Token");
            Assert.Null(RegistryDir.Get("Token"));
            // Deleting an absent app value must not throw.
            RegistryDir.Delete("Token");
        }
    }
}
