// Stand-in for the maker's TalraLio.Common.Devices.Configuration library: the control-specific XML
// as classes, written and read with XmlSerializer, and the interfaces that AldeTo implements and calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace TalraLio.Common.Devices.Configuration {
    public interface IConfigurationXmlGenerator {
        string GetXmlFromValues(IDictionary<string, object> values, string currentXml);

        List<KeyValuePair<string, object>> GetValuesFromXml(string xml);

        bool IsControlSpecificInfoKey(string key);
    }

    public interface IConfigurationXmlProcessor {
        string GetConfigXml(config config);

        config GetConfigObject(TextReader reader);
    }

    public class ConfigurationXmlProcessor : IConfigurationXmlProcessor {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(config));

        public string GetConfigXml(config config) {
            using (var writer = new StringWriter()) {
                Serializer.Serialize(writer, config);
                return writer.ToString();
            }
        }

        /// <summary>
        /// XML that can't be read as a config gives null.
        /// </summary>
        public config GetConfigObject(TextReader reader) {
            try {
                return (config)Serializer.Deserialize(reader);
            } catch (InvalidOperationException) {
                return null;
            }
        }
    }

    public class config {
        [XmlArrayItem("control")]
        public configControl[] controls;

        [XmlArrayItem("device")]
        public configDevice[] devices;

        public configSelected selected;
    }

    public class configControl {
        [XmlAttribute]
        public string controlType;

        [XmlAttribute]
        public string value;
    }

    /// <summary>
    /// A numeric attribute is written only when its Specified flag is set.
    /// </summary>
    public class configDevice {
        [XmlAttribute]
        public string guid;

        [XmlAttribute]
        public string displayName;

        [XmlAttribute]
        public int vendorId;

        [XmlIgnore]
        public bool vendorIdSpecified;

        [XmlAttribute]
        public int productId;

        [XmlIgnore]
        public bool productIdSpecified;

        [XmlAttribute]
        public int outputArrayElement;

        [XmlIgnore]
        public bool outputArrayElementSpecified;

        [XmlAttribute]
        public int leftButton;

        [XmlIgnore]
        public bool leftButtonSpecified;

        [XmlAttribute]
        public int middleButton;

        [XmlIgnore]
        public bool middleButtonSpecified;

        [XmlAttribute]
        public int rightButton;

        [XmlIgnore]
        public bool rightButtonSpecified;
    }

    public class configSelected {
        [XmlAttribute]
        public string guid;
    }
}
