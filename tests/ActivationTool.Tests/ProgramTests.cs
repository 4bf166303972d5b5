using System.IO;
using Xunit;

// CommandlineArgs is static: the tests that set it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ActivationTool.Tests
{
    /// <summary>
    /// The tool run through Program.Main with /silent. The activation runs need the stand-in server
    /// (stubs/ActivationService) running; it refuses every request and echoes it in the refusal.
    /// </summary>
    public class ProgramTests : System.IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own random folder.
        /// </summary>
        readonly string m_dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly string m_oldDir = Directory.GetCurrentDirectory();

        public ProgramTests()
        {
            // The default key file is written to the current folder.
            Directory.CreateDirectory(m_dir);
            // The current directory belongs to the whole process; the assembly-wide switch above
            // keeps tests from changing it under each other.
            Directory.SetCurrentDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(m_oldDir);
            // The delete is recursive, so whatever a run left in the folder goes with it.
            Directory.Delete(m_dir, true);
        }

        static string LastLogLine()
        {
            // The log sits in the temp folder, not in m_dir, and keeps lines from earlier runs, so
            // only the last line belongs to the run just made.
            string[] lines = File.ReadAllLines(Path.Combine(Path.GetTempPath(), "ActivationTool.log"));
            return lines[lines.Length - 1];
        }

        [Fact]
        public void StartShowsUsageAndExitsByItsOutcome()
        {
            Assert.Equal(0, Program.Main(new[] { "/?", "/silent" }));
            Assert.Equal(1, Program.Main(new[] { "/bogus", "/silent" }));
            // /licpath is last and has no value, so parsing fails; /silent still counts although
            // it comes first.
            Assert.Equal(1, Program.Main(new[] { "/silent", "/licpath" }));
        }

        // {0} and {1} stand for this machine's fingerprint and host ID.
        [Theory]
        [InlineData("", "Activate(ABC-123, {0}, {1}, ")]
        [InlineData("/productclass SERVER /version 9.0", "Activate2(ABC-123, SERVER, 9.0, {0}, {1}, ")]
        [InlineData("/fingerprint abcdefabcdefabcdefabcdefabcdefabcdefabcd /hostid AA:BB:CC:DD:EE:FF",
            "Activate(ABC-123, ABCDEFABCDEFABCDEFABCDEFABCDEFABCDEFABCD, aa-bb-cc-dd-ee-ff, ")]
        public void FirstActivationSendsNormalizedValuesAndCleansUp(string options, string request)
        {
            // RemoveEmptyEntries drops the trailing space, so the "" row adds no empty argument.
            string args = "/key abc-123 /licpath lic.xml /silent " + options;
            Assert.Equal(1, Program.Main(args.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)));

            // The rows show the normalising. The key "abc-123" is sent as "ABC-123", a lower-case
            // fingerprint is sent upper-case, and "AA:BB:CC:DD:EE:FF" is sent as
            // "aa-bb-cc-dd-ee-ff". Without /productclass or /fpversion, the version 2 fingerprint
            // is sent.
            string expected = string.Format(request, MachineInfo2.HostFingerprint, MachineInfo2.HostID.ToLower());
            Assert.Contains("refuses every activation", LastLogLine());
            Assert.Contains(expected, LastLogLine());
            Assert.False(File.Exists("lic.xml"));
            // "ActivationKey" is the key file's default name in the current folder.
            Assert.False(File.Exists("ActivationKey"));
        }

        [Fact]
        public void ReactivationSendsTheEncryptedKey()
        {
            Assert.Equal(1, Program.Main(new[] { "/reactivate", "/encryptedkey", "E1", "/licpath", "lic.xml", "/silent" }));
            Assert.Contains("Reactivate(E1, ", LastLogLine());
            Assert.False(File.Exists("lic.xml"));
        }

        [Fact]
        public void ReactivationWithAPlainKeyLooksTheKeyUpFirst()
        {
            Assert.Equal(1, Program.Main(new[] { "/reactivate", "/key", "k1", "/licpath", "lic.xml", "/silent" }));
            // The lookup is the first request, and its refusal ends the run before any activation
            // is sent.
            Assert.Contains("Activation failed: This stand-in activation server refuses every activation. Request: LookupProductClassAndVersions(k1)", LastLogLine());
            Assert.False(File.Exists("lic.xml"));
        }

        [Fact]
        public void RefusedOverwriteRemovesTheFileItOpened()
        {
            File.WriteAllText("lic.xml", "old");
            Assert.Equal(1, Program.Main(new[] { "/key", "k", "/licpath", "lic.xml", "/nokeyfile", "/overwrite", "/silent" }));
            // The existing lic.xml was opened because of /overwrite, yet it is gone after the
            // refusal.
            Assert.Contains("Activate(K, ", LastLogLine());
            Assert.False(File.Exists("lic.xml"));
        }
    }
}
