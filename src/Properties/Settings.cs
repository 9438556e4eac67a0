/*
 * Persists the main window's position in an XML file named after App.AppName inside App.WorkPath,
 * through the single shared instance Default. SaveSetting writes a Settings element holding the
 * running assembly's version number and MainWindow, and LoadSetting reads them back through
 * GetSettings. When the file can't be read, or its stored version is below 15, LoadSetting calls
 * App.SendToFile(true).
 */
using System;
using System.IO;
using System.Xml;
using ControlLibrary;

#nullable enable
/// <summary>
/// RemovalTraces.Properties
/// </summary>
namespace RemovalTraces.Properties
{
    /// <summary>
    /// Settings
    /// </summary>
    internal sealed class Settings : ViewModelBase
    {
        // filename
        private const string _strFileName = $"{App.AppName}.xml";

        // version
        private int Version = 0;

        // Default Settings Instance
        private static Settings defaultInstance = new();

        #region Public Property
        /// <summary>
        /// Default Instance
        /// </summary>
        public static Settings Default => defaultInstance;

        // MainWindow Position
        public string MainWindow { get; set; } = string.Empty;

        #endregion

        /// <summary>
        /// Initialize
        /// </summary>
        public Settings()
        {
        }

        /// <summary>
        /// Setting Save
        /// </summary>
        public void SaveSetting()
        {
            // Write
            XmlWriterSettings xmlset = new()
            {
                Indent = true,
                IndentChars = "    "
            };
            string FilePath = Path.Combine(App.WorkPath, _strFileName);

            // Any failure while writing is ignored, and the settings are simply not saved.
            try
            {
                using XmlWriter writer = XmlWriter.Create(FilePath, xmlset);
                //XML Write
                writer.WriteStartElement("Settings");

                // This writes the running assembly's version, not the Version field read at load.
                writer.WriteElementString("Version", $"{App.VerInfo.VersionNum}");
                writer.WriteElementString("MainWindow", MainWindow);

                writer.WriteEndElement();
            }
            catch { }
        }

        /// <summary>
        /// Setting Load
        /// </summary>
        public void LoadSetting()
        {
            string FilePath = Path.Combine(App.WorkPath, _strFileName);

            try
            {
                using XmlReader reader = XmlReader.Create(FilePath);
                // The first element reached (Settings) hands the reader to GetSettings, which
                // reads up to its end tag. The outer loop then runs through the remaining nodes.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        GetSettings(reader);
                    }
                }
            }
            catch
            {
                // A missing or unreadable file, including on the first launch, ends up here.
                App.SendToFile(true);
                return;
            }

            // Version keeps its default of 0 when the file has no Version element, so such a file
            // also takes this branch.
            if (Version < 15)
            {
                App.SendToFile(true);
            }
        }

        // Settings
        private void GetSettings(XmlReader reader)
        {
            while (reader.Read())
            {
                // It is completed and it ends.
                if (reader.NodeType == XmlNodeType.EndElement &&
                    reader.Name == "Settings")
                {
                    // Reading stops at </Settings>, so the caller's loop resumes after it.
                    break;
                }
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // Only Version and MainWindow are read; any other element name falls through
                    // the switch and is skipped.
                    switch (reader.Name)
                    {
                        case "Version": Version = Libs.CheckValue(reader.ReadString(), Version); break;
                        case "MainWindow": MainWindow = Libs.CheckValue(reader.ReadString(), MainWindow); break;
                    }
                }
            }
        }
    }
}
