/*
 * Holds a list of SUT DLL paths and one communication file path, written to and read from XML with
 * DataContractSerializer. Callers work with absolute paths, while the serialized members store
 * them relative to mBaseDir when they lie under it and convert them back on each read. Deserialize
 * sets mBaseDir to the manifest's own folder after reading, so stored relative entries resolve
 * against that location.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

namespace Vector.CANalyzer.Miscellaneous
{
    /// <summary>
    /// Enum defines the direction of Shortening
    /// </summary>
    public enum ShorteningDirection : int
    {
        /// <summary>
        /// With Invalid, ShortenString in QualifiedNameShortening removes nothing and adds no
        /// ellipsis, so the text comes back unchanged.
        /// </summary>
        Invalid = 0,
        ShortenFromLeft,
        ShortenFromRight
    }

    /// <summary>
    /// This name and the empty namespace fix the XML root element, and Deserialize verifies it, so
    /// renaming it stops existing files from loading.
    /// </summary>
    [DataContract(Name = "vVIRTUALtargetManifest",Namespace = "")]
    public class VttManifest
    {
        /// <summary>
        /// All extension checks use EndsWith, which is case-sensitive, so the SutDllPaths getter
        /// drops a path ending in .DLL.
        /// </summary>
        internal const string cSutDllFileExtension = ".dll";
        internal const string cCommunicationFileExtension = ".vCODM";
        internal const string cFileExtension = ".vttsut";
        /// <summary>
        /// This is not a data member, so it is never written to XML. DataContractSerializer builds
        /// instances without running a constructor, so this stays null until Deserialize assigns
        /// it.
        /// </summary>
        private string mBaseDir;

        [DataMember(Name = "CreationTime")]
        internal DateTime CreationTime { get; private set; }

        /// <summary>
        /// Each entry is written as a SutDllPath element inside SutDlls.
        /// </summary>
        [CollectionDataContract(ItemName = "SutDllPath",Namespace = "")]
        public class SutDllList : System.Collections.ObjectModel.Collection<String>
        {
        }
   
        [DataMember(Name = "SutDlls")]
        private SutDllList SutDllRelativePaths {  get; set; }

        [DataMember(Name = "CommunicationFilePath")]
        private string CommunicationFileRelativePath { get; set; }

        public ICollection<string> SutDllPaths
        {
            get
            {
                if (SutDllRelativePaths != null)
                {
                    // For example, base C:\proj and entry .\bin\a.dll give C:\proj\bin\a.dll. A
                    // relative entry with no base directory resolves to an empty string and is
                    // filtered out. The getter returns a new list, so edits to it do not change
                    // the manifest.
                    return SutDllRelativePaths.Select(x => GetAbsolutePath(mBaseDir, x)).Where(x => x.EndsWith(cSutDllFileExtension)).ToList();
                }
                else
                {
                    return new List<string>();
                }
            }
            set
            {
                // The list is always replaced, and null or empty input leaves it empty. Blank
                // entries are skipped, but the .dll filter is applied only when reading.
                SutDllRelativePaths = new SutDllList();
                if ( (value != null) && (value.Any()) )
                {
                    var relativePaths = value.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => GetRelativePath(mBaseDir, x));
                    foreach (var relativePath in relativePaths)
                    {
                        SutDllRelativePaths.Add(relativePath);
                    }
                }
            }
        }

        public string CommunicationFilePath
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(CommunicationFileRelativePath))
                {
                    return GetAbsolutePath(mBaseDir, CommunicationFileRelativePath);
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value) || !value.EndsWith(cCommunicationFileExtension))
                {
                    CommunicationFileRelativePath = string.Empty;
                }
                else
                {
                    CommunicationFileRelativePath = GetRelativePath(mBaseDir, value);
                }
            }
        }

        /// <summary>
        /// mBaseDir must be set first, because both setters convert paths relative to it.
        /// </summary>
        internal VttManifest(string baseDir, ICollection<string> sutDllAbsolutePaths, string communicationFileAbsolutePaths)
        {
            mBaseDir = baseDir;
            SutDllPaths = sutDllAbsolutePaths;
            CommunicationFilePath = communicationFileAbsolutePaths;
        }
        private VttManifest():this(string.Empty, null, null)
        {
        }

        private static bool IsManifestFile(string filePath)
        {
            return !string.IsNullOrWhiteSpace(filePath) && filePath.EndsWith(cFileExtension);
        }

        internal bool Serialize(string manifestFilePath)
        {
            if (!IsManifestFile(manifestFilePath))
            {
                return false;
            }

            // This is set before writing so it is part of the XML, and it stays updated even if
            // the write fails.
            CreationTime = DateTime.Now;

            try
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(VttManifest));
                XmlWriterSettings settings = new XmlWriterSettings() { Indent = true };
                using (XmlWriter writer = XmlWriter.Create(manifestFilePath, settings))
                {
                    serializer.WriteObject(writer, this);
                    writer.Flush();
                    writer.Close();
                }
            }
            catch (Exception)
            {
                // Any exception while creating or writing the file is reported as false.
                return false;
            }

            return true;
        }

        public static VttManifest Deserialize(string manifestFilePath)
        {
            // A bare file name such as a.vttsut has an empty directory part and is rejected here.
            string path = Path.GetDirectoryName(manifestFilePath);
            if (string.IsNullOrWhiteSpace(path))
            {
                // manifestFilePath does not seem to point to a file
                return null;
            }
            if (!IsManifestFile(manifestFilePath) || !File.Exists(manifestFilePath))
            {
                return null;
            }

            VttManifest manifest;
            try
            {
                // Create a filestream connection to the specified file
                using (var fsIn = new FileStream(manifestFilePath, FileMode.Open, FileAccess.Read))
                // Create an XML reader for this file.
                using (XmlReader reader = XmlReader.Create(fsIn, new XmlReaderSettings()))
                {
                    // Deserializing xml file
                    var serializer = new DataContractSerializer(typeof(VttManifest));
                    // Passing true verifies the root element name and namespace; a mismatch throws
                    // and ends in a null result.
                    manifest = (VttManifest)serializer.ReadObject(reader, true);

                    // store filepath for resolving relative paths
                    manifest.mBaseDir = path;
                }
            }
            catch (Exception)
            {
                manifest = null;
            }
            return manifest;
        }

        private static string GetRelativePath(string baseDir, string absolutePath)
        {
            if(string.IsNullOrWhiteSpace(absolutePath) || baseDir == null)
            {
                return string.Empty;
            }

            // Paths outside baseDir are stored unchanged as absolute paths. The base is compared
            // with exactly one trailing separator, so C:\proj does not match C:\project\x.
            if (!absolutePath.StartsWith(baseDir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar))
            {
                return absolutePath;
            }

            string result = absolutePath.Substring(baseDir.Length);

            // With base C:\proj\, the remainder is bin\a.dll and gets a separator here; with base
            // C:\proj it is already \bin\a.dll. Both become .\bin\a.dll.
            if(!result.StartsWith(Path.DirectorySeparatorChar.ToString()))
            {
                result = Path.DirectorySeparatorChar + result;
            }

            result = "." + result;
  
            return result;
        }

        private static string GetAbsolutePath(string baseDir, string relativePath)
        {
            // Absolute entries that GetRelativePath kept for paths outside the base pass through
            // here unchanged.
            if(Path.IsPathRooted(relativePath))
            {
                return relativePath;
            }

            if(string.IsNullOrWhiteSpace(baseDir))
            {
                return string.Empty;
            }

            return Path.GetFullPath(Path.Combine(baseDir, relativePath));
        }
    }
}
