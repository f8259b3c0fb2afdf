using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace Starksoft.FreeFTP
{
    public class Settings
    {
        private const string SETTINGS_FILE_NAME = "settings.xml";
        private Dictionary<string, string> _settings;
        private string _path;
        private string _startupPath;
        private ProfileCollection _ftpProfileList;

        public Settings()
        {
            // Builds the per-user file path by removing the text that Utils.ExtractPathItemName
            // returns for UserAppDataPath from that path, then appending settings.xml; Save writes
            // only to this path.
            _path =  Path.Combine(Application.UserAppDataPath.Replace(Utils.ExtractPathItemName(Application.UserAppDataPath),""), SETTINGS_FILE_NAME);
            // Second location beside the executable, which Load reads only when the per-user file
            // is missing.
            _startupPath = Path.Combine(Application.StartupPath, SETTINGS_FILE_NAME);
            _settings = new Dictionary<string, string>();
            _ftpProfileList = new ProfileCollection();
        }

        /// <summary>
        /// Keys are the enum member names as strings. Reading a name that was never set returns an
        /// empty string rather than throwing, and setting adds a new entry or overwrites the
        /// existing one.
        /// </summary>
        public string this[SettingOptions name]
        {
            get
            {
                if (_settings.ContainsKey( name.ToString() ) )
                {
                    return _settings[name.ToString()];
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (_settings.ContainsKey(name.ToString()))
                {
                    _settings[name.ToString()] = value;
                }
                else
                {
                    _settings.Add(name.ToString(), value);
                }
            }
        }

        public ProfileCollection Profiles
        {
            get { return _ftpProfileList; }
        }

        public void Load()
        {
            // Both collections are cleared first, so a repeated Load does not stack entries on top
            // of earlier ones.
            _settings.Clear();
            _ftpProfileList.Clear();

            // The per-user file takes precedence over the startup-folder file, and the defaults
            // are used only when neither file exists.
            if (File.Exists(_path))
            {
                LoadXml(_path);
            }
            else if (File.Exists(_startupPath))
            {
                LoadXml(_startupPath);
            }
            else
            {
                LoadDefault();
            }

        }

        private void LoadXml(string path)
        {
            _settings = new Dictionary<string, string>();

            XmlDocument xdoc = new XmlDocument();
            // A null resolver means no external resources, such as a referenced DTD, are fetched
            // while the document is parsed.
            xdoc.XmlResolver = null;
            xdoc.Load(path);

            LoadSettings(xdoc);
            LoadProfiles(xdoc);

        }

        private void LoadSettings(XmlDocument xdoc)
        {
            XmlNodeList nodelist = xdoc.SelectNodes("//config/settings/setting");
            foreach (XmlNode node in nodelist)
            {
                // A repeated name attribute makes Add throw, and a setting element lacking either
                // attribute fails on the null lookup. Names are stored verbatim, so names not in
                // SettingOptions are kept and written back by Save.
                _settings.Add(node.Attributes["name"].Value, node.Attributes["value"].Value);
            }
        }

        private void LoadProfiles(XmlDocument xdoc)
        {
            XmlNodeList list = xdoc.SelectNodes("//config/ftp-profiles/ftp-profile");
            _ftpProfileList.Load(list);
        }

        private void LoadDefault()
        {
            // Only the proxy flag gets a default; every other option reads as an empty string
            // until set.
            this[SettingOptions.ProxyEnabled] = "false";
        }

        /// <summary>
        /// Saves the current application settings.
        /// </summary>
        public void Save()
        {
            XmlDocument xdoc = new XmlDocument();

            XmlElement xconfig = xdoc.CreateElement("config");
            // The config root must exist before the two helpers run, because both look it up with
            // SelectSingleNode("config").
            xdoc.AppendChild(xconfig);

            SaveSettings(xdoc);
            SaveProfiles(xdoc);

            xdoc.Save(_path);
        }

        private void SaveSettings(XmlDocument xdoc)
        {
            XmlElement setMain = xdoc.CreateElement("settings");
            xdoc.SelectSingleNode("config").AppendChild(setMain);

            // Each entry becomes a setting element with name and value attributes, the same shape
            // LoadSettings selects.
            foreach (string key in _settings.Keys)
            {
                XmlElement set = xdoc.CreateElement("setting");
                XmlAttribute name = xdoc.CreateAttribute("name");
                name.Value = key;

                XmlAttribute val = xdoc.CreateAttribute("value");
                val.Value = _settings[key];
                set.Attributes.Append(name);
                set.Attributes.Append(val);

                setMain.AppendChild(set);
            }

        }

        private void SaveProfiles(XmlDocument xdoc)
        {
            XmlElement profilesMain = xdoc.CreateElement("ftp-profiles");
            xdoc.SelectSingleNode("config").AppendChild(profilesMain);

            // The collection writes its own profile elements into the ftp-profiles container
            // created above.
            _ftpProfileList.Save(xdoc, profilesMain);
        }
    }
}
