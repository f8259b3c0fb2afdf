/*
 * Holds saved profiles in a dictionary keyed by Name and moves them to and from XML by reflection.
 * Load and Save each walk Profile's public properties and use each property name as the attribute
 * name, so a property added to Profile is read and written with no change here. The key is not
 * updated when a profile's Name changes, so a rename needs Remove under the old name and then Add.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace Starksoft.FreeFTP
{
    /// <summary>
    /// The saved profiles keyed by name.
    /// </summary>
    public class ProfileCollection
    {
        private Dictionary<string, Profile> _profiles = new Dictionary<string, Profile>();

        public void Add(Profile profile)
        {
            // Dictionary.Add throws ArgumentException when the name is already a key, so Load
            // stops at a repeated name after adding the earlier ones.
            _profiles.Add(profile.Name, profile);
        }

        public bool ContainsKey(string name)
        {
            return _profiles.ContainsKey(name);
        }

        public Profile this[string name]
        {
            // An unknown name throws KeyNotFoundException; callers check ContainsKey first.
            get { return _profiles[name]; }
        }

        public ICollection<Profile> Values
        {
            get { return _profiles.Values; }
        }

        public void Clear()
        {
            _profiles.Clear();
        }

        public void Remove(string name)
        {
            _profiles.Remove(name);
        }

        /// <summary>
        /// Reads ftp-profile elements, one attribute per Profile property; a missing one stays empty.
        /// </summary>
        public void Load(XmlNodeList nodes)
        {
            foreach (XmlNode node in nodes)
            {
                Profile profile = new Profile();
                foreach (PropertyInfo prop in typeof(Profile).GetProperties())
                {
                    XmlAttribute attr = node.Attributes[prop.Name];
                    if (attr != null)
                    {
                        // SetValue with the attribute text works because every Profile property is
                        // a string.
                        prop.SetValue(profile, attr.Value);
                    }
                }
                Add(profile);
            }
        }

        /// <summary>
        /// Writes one ftp-profile element per profile under the given element.
        /// </summary>
        public void Save(XmlDocument xdoc, XmlElement parent)
        {
            foreach (Profile profile in _profiles.Values)
            {
                XmlElement element = xdoc.CreateElement("ftp-profile");
                foreach (PropertyInfo prop in typeof(Profile).GetProperties())
                {
                    // The string cast holds because all Profile properties are strings, and since
                    // none starts null every attribute is written, empty ones included.
                    element.SetAttribute(prop.Name, (string)prop.GetValue(profile));
                }
                parent.AppendChild(element);
            }
        }
    }
}
