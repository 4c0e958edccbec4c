/*
 * Round-trips manifests through a temporary directory unique to each test instance, which is
 * created in the constructor and deleted with all contents afterwards. The tests expect paths
 * under the directory to be written relative, with a "." prefix, and read back absolute. Non-DLL
 * and blank entries are dropped. Bad target paths, missing files and foreign XML are refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Vector.CANalyzer.Miscellaneous.Tests
{
    public class VttManifestTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so concurrent runs never share a
        /// folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "VttManifestTests-" + Guid.NewGuid().ToString("N"));

        public VttManifestTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void WrittenManifestStoresRelativePathsAndReadsBackAbsoluteOnes()
        {
            string inside = Path.Combine(dir, "sut", "a.dll");
            string outside = Path.Combine(Path.GetTempPath(), "b.dll");
            // It shares the directory's text as a prefix but is a different folder; the expected
            // list shows it read back unchanged.
            string sibling = Path.Combine(dir + "-old", "c.dll");
            string communication = Path.Combine(dir, "comm.vCODM");
            string manifestPath = Path.Combine(dir, "target.vttsut");
            // notes.txt and the blank entry are absent from the expected result, so only the three
            // DLL paths survive.
            var sutDlls = new List<string> { inside, outside, sibling, Path.Combine(dir, "notes.txt"), " " };

            Assert.True(new VttManifest(dir, sutDlls, communication).Serialize(manifestPath));
            VttManifest manifest;
            // File.OpenRead shares the file only for reading, so Deserialize succeeding here shows
            // it opens the manifest without asking for write access.
            using (File.OpenRead(manifestPath)) // another reader that lets others only read
            {
                manifest = VttManifest.Deserialize(manifestPath);
            }

            Assert.Equal(new[] { inside, outside, sibling }, manifest.SutDllPaths);
            Assert.Equal(communication, manifest.CommunicationFilePath);
            string written = File.ReadAllText(manifestPath);
            char separator = Path.DirectorySeparatorChar;
            // The ">" and "<" bound the element text, so the whole stored value must be the
            // relative path, not just contain it.
            Assert.Contains(">." + separator + "sut" + separator + "a.dll<", written);
            Assert.Contains(">." + separator + "comm.vCODM<", written);
        }

        [Fact]
        public void WrongPathsAndFilesAreRefused()
        {
            // Without the .vttsut extension, Serialize reports failure even with null lists.
            Assert.False(new VttManifest(dir, null, null).Serialize(Path.Combine(dir, "target.xml")));

            string wrongExtension = Path.Combine(dir, "target.xml");
            string notAManifest = Path.Combine(dir, "other.vttsut");
            File.WriteAllText(wrongExtension, "<x/>");
            File.WriteAllText(notAManifest, "<other/>");
            // Each of a missing file, a wrong extension and a foreign root element gives null
            // instead of throwing.
            Assert.Null(VttManifest.Deserialize(Path.Combine(dir, "missing.vttsut")));
            Assert.Null(VttManifest.Deserialize(wrongExtension));
            Assert.Null(VttManifest.Deserialize(notAManifest));

            string manifestPath = Path.Combine(dir, "target.vttsut");
            // A communication file with a .txt extension still serializes successfully but reads
            // back as an empty string.
            Assert.True(new VttManifest(dir, null, Path.Combine(dir, "comm.txt")).Serialize(manifestPath));
            Assert.Equal(string.Empty, VttManifest.Deserialize(manifestPath).CommunicationFilePath);
        }
    }
}
