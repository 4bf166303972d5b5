/*
 * Tests the rules checked before any request: option parsing, the path and identity checks in
 * ActivationHelper.Validate, and how GetMachineInfo chooses a fingerprint and host ID.
 * ActivationHelper reads the static CommandlineArgs flags, so each fixture resets them with an
 * empty Parse or sets them directly. The assembly-wide switch in ProgramTests keeps these tests
 * from running side by side.
 */
using System.IO;
using Xunit;

namespace ActivationTool.Tests
{
    public class CommandlineArgsTests
    {
        [Fact]
        public void OptionsTakeAnyPrefixAndCase()
        {
            // This mixes all three prefixes and letter cases, and "--fpversion 1" must come out as
            // the int 1.
            Assert.True(CommandlineArgs.Parse(new[] { "/KEY", "k", "-LicPath", "l", "--keypath", "kp", "/NoKeyFile",
                "-reactivate", "--fpversion", "1", "/fingerprint", "f", "/hostid", "h" }));
            Assert.Equal("k", CommandlineArgs.ActivationKey);
            Assert.Equal("l", CommandlineArgs.LicensePath);
            Assert.Equal("kp", CommandlineArgs.KeyPath);
            Assert.Equal(1, CommandlineArgs.FingerprintVersion);
            Assert.Equal("f", CommandlineArgs.HostFingerprint);
            Assert.Equal("h", CommandlineArgs.HostID);
            Assert.True(CommandlineArgs.NoKeyFile);
            Assert.Equal(ToolMode.Reactivation, CommandlineArgs.ToolMode);
        }

        [Fact]
        public void ASecondParseStartsClean()
        {
            // The return value is ignored; this run only fills the fields that the next Parse must
            // clear.
            CommandlineArgs.Parse(new[] { "/key", "k", "/overwrite", "/reactivate", "/fpversion", "2" });
            Assert.True(CommandlineArgs.Parse(new[] { "/licpath", "l" }));
            Assert.Null(CommandlineArgs.ActivationKey);
            Assert.Null(CommandlineArgs.FingerprintVersion);
            Assert.False(CommandlineArgs.Overwrite);
            Assert.Equal(ToolMode.Activation, CommandlineArgs.ToolMode);
        }

        [Fact]
        public void BadOptionsFailButSilentStillCounts()
        {
            // Parsing goes on past /bogus, so Silent is set although Parse fails.
            Assert.False(CommandlineArgs.Parse(new[] { "/bogus", "/silent" }));
            Assert.True(CommandlineArgs.Silent);
            // Neither "key" nor "k" has a prefix, so both are unknown.
            Assert.False(CommandlineArgs.Parse(new[] { "key", "k" }));
            // /key is the last argument, so it has no value.
            Assert.False(CommandlineArgs.Parse(new[] { "/key" }));
            Assert.False(CommandlineArgs.Parse(new[] { "/fpversion", "x" }));
        }
    }

    public class ValidateTests : System.IDisposable
    {
        readonly string m_dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly ActivationHelper m_helper = new ActivationHelper();

        public ValidateTests()
        {
            Directory.CreateDirectory(m_dir);
            // Clears Silent, Overwrite and NoKeyFile, which other tests in the process may have
            // left set.
            CommandlineArgs.Parse(new string[0]);
            m_helper.ActivationKey = "k";
            m_helper.LicensePath = Path.Combine(m_dir, "lic.xml");
            m_helper.KeyPath = Path.Combine(m_dir, "ActivationKey");
        }

        public void Dispose()
        {
            // Runs even after a test has called Close(false) itself, as
            // ExistingFileInSilentModeIsKept does, so a second call must not throw.
            m_helper.Close(false);
            Directory.Delete(m_dir, true);
        }

        void AssertFails(string error)
        {
            // Assert.Throws matches the exact type, so Validate must throw System.Exception
            // itself, not a subclass.
            Assert.Equal(error, Assert.Throws<System.Exception>(() => m_helper.Validate()).Message);
        }

        [Fact]
        public void MissingKeyOrLicensePathIsMissingData()
        {
            m_helper.ActivationKey = null;
            AssertFails(Properties.Resources.ERR_MISSING_DATA);
            // An encrypted key alone satisfies the key rule, so the empty license path is what
            // fails here; "" counts as missing.
            m_helper.EncryptedKey = "e";
            m_helper.LicensePath = "";
            AssertFails(Properties.Resources.ERR_MISSING_DATA);
        }

        [Fact]
        public void PathEndingInABackslashIsInvalid()
        {
            // The trailing-backslash rule is checked for the license path and the key path alike.
            m_helper.LicensePath = "dir\\";
            AssertFails(Properties.Resources.ERR_INVALID_PATH);
            m_helper.LicensePath = Path.Combine(m_dir, "lic.xml");
            m_helper.KeyPath = "dir\\";
            AssertFails(Properties.Resources.ERR_INVALID_PATH);
        }

        [Fact]
        public void InvalidFingerprintOrHostIdFailsBeforeAnyFileIsCreated()
        {
            m_helper.HostFingerprint = "ABC";
            m_helper.HostID = "aa-bb-cc-dd-ee-ff";
            AssertFails(Properties.Resources.ERR_INVALID_FINGERPRINT);
            // Forty 'A's are a valid fingerprint, so here only the two-pair host ID fails.
            m_helper.HostFingerprint = new string('A', 40);
            m_helper.HostID = "aa-bb";
            AssertFails(Properties.Resources.ERR_INVALID_HOSTID);
            // Neither failure left a file in m_dir.
            Assert.Empty(Directory.GetFileSystemEntries(m_dir));
        }

        [Fact]
        public void ExistingFileInSilentModeIsKept()
        {
            // Silent without Overwrite: the existing key file is refused with no question.
            CommandlineArgs.Silent = true;
            File.WriteAllText(m_helper.KeyPath, "old");
            AssertFails(Properties.Resources.ERR_PATH_NOT_EMPTY);
            m_helper.Close(false);
            Assert.Equal("old", File.ReadAllText(m_helper.KeyPath));
            // The license file is absent after Close(false), and the key file keeps its old
            // content.
            Assert.False(File.Exists(m_helper.LicensePath));
        }

        [Fact]
        public void OverwriteOpensAnExistingFileWithoutAsking()
        {
            // Overwrite lets Validate go on past the existing license file, and the key file is
            // created as well.
            CommandlineArgs.Overwrite = true;
            File.WriteAllText(m_helper.LicensePath, "old");
            m_helper.Validate();
            Assert.True(File.Exists(m_helper.KeyPath));
        }

        [Fact]
        public void NoKeyFileOpensOnlyTheLicense()
        {
            // With NoKeyFile only the license file is created.
            CommandlineArgs.NoKeyFile = true;
            m_helper.Validate();
            Assert.True(File.Exists(m_helper.LicensePath));
            Assert.False(File.Exists(m_helper.KeyPath));
        }
    }

    public class MachineInfoTests
    {
        readonly ActivationHelper m_helper = new ActivationHelper();

        public MachineInfoTests()
        {
            CommandlineArgs.Parse(new string[0]);
        }

        [Theory]
        [InlineData(1, null, null, 1)]
        [InlineData(null, "SERVER", "8.1", 1)]
        [InlineData(null, "SERVER", "8.2", 2)]
        [InlineData(null, null, null, 2)]
        public void VersionIsGivenDerivedOrDefault(int? given, string productClass, string version, int expected)
        {
            CommandlineArgs.FingerprintVersion = given;
            m_helper.ProductClass = productClass;
            m_helper.Version = version;
            m_helper.GetMachineInfo();
            Assert.Equal(expected == 1 ? MachineInfo1.HostFingerprint : MachineInfo2.HostFingerprint, m_helper.HostFingerprint);
            Assert.Equal(MachineInfo1.HostID, m_helper.HostID);
        }

        [Fact]
        public void UnknownVersionOrHalfAnIdentityIsMissingData()
        {
            // 3 is not a known fingerprint version.
            CommandlineArgs.FingerprintVersion = 3;
            Assert.Equal(Properties.Resources.ERR_MISSING_DATA, Assert.Throws<System.Exception>(() => m_helper.GetMachineInfo()).Message);
            // Now the fingerprint is given with no host ID, while FingerprintVersion is still 3.
            m_helper.HostFingerprint = new string('A', 40);
            Assert.Equal(Properties.Resources.ERR_MISSING_DATA, Assert.Throws<System.Exception>(() => m_helper.GetMachineInfo()).Message);
        }

        [Fact]
        public void GetFingerprintVersionSplitsServerAt82()
        {
            // Versions compare part by part: 8.1.9 has minor 1 < 2, so it gives 1. 8.2 equals the
            // bound and is not below it, so it gives 2.
            Assert.Equal(1, Fingerprint.GetFingerprintVersion("SERVER", new System.Version(8, 1, 9)));
            Assert.Equal(2, Fingerprint.GetFingerprintVersion("SERVER", new System.Version(8, 2)));
            Assert.Equal(2, Fingerprint.GetFingerprintVersion("CLIENT", new System.Version(1, 0)));
        }

        [Fact]
        public void ThisMachinesIdentityIsValidStableAndVersioned()
        {
            Assert.True(Fingerprint.IsValidFingerprint(MachineInfo1.HostFingerprint));
            // The pattern accepts lower-case hex too.
            Assert.True(Fingerprint.IsValidFingerprint(MachineInfo2.HostFingerprint.ToLower()));
            Assert.Equal(MachineInfo2.HostFingerprint, MachineInfo2.HostFingerprint);
            // The two fingerprints hash different data, so they differ on the same machine.
            Assert.NotEqual(MachineInfo1.HostFingerprint, MachineInfo2.HostFingerprint);
            // BitConverter joins with '-', and the host ID pattern accepts '-' or ':'.
            Assert.True(Utils.IsValidHostId(MachineInfo2.HostID));
            Assert.True(Utils.IsValidHostId("aa:bb:cc:dd:ee:ff"));
        }

        [Fact]
        public void MalformedFingerprintsAndHostIdsAreInvalid()
        {
            Assert.False(Fingerprint.IsValidFingerprint(""));
            Assert.False(Fingerprint.IsValidFingerprint(new string('A', 39)));
            Assert.False(Fingerprint.IsValidFingerprint(new string('A', 39) + "G"));
            // \z rejects a trailing newline, which $ would have let through.
            Assert.False(Fingerprint.IsValidFingerprint(new string('A', 40) + "\n"));
            Assert.False(Utils.IsValidHostId("aa-bb-cc-dd-ee"));
            Assert.False(Utils.IsValidHostId("aa-bb-cc-dd-ee-fg"));
            // Twelve hex digits without separators don't match.
            Assert.False(Utils.IsValidHostId("aabbccddeeff"));
        }
    }
}
