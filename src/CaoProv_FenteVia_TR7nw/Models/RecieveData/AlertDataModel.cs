/*
 * Maps an XML document for XmlSerializer. The root element file carries format, version, name and
 * author attributes and two child elements: prms with four integer timing values, and device with
 * serial, model and name attributes plus a list of ch channel entries. Each ch entry holds its
 * reading data as strings and its num and state as integer attributes. Properties wrap private
 * backing fields with no checks, so a string member missing from the XML stays null and a missing
 * int stays 0. Because the types are marked anonymous, element names come from the property names,
 * not the class names.
 */
using System.Xml;
using HttpMultipartParser;

namespace CaoProv.FenteVia.TR7nw.Models.RecieveData
{
    /// <summary>
    /// file
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName="file")]
    public class AlertDataModel
    {

        /// <summary>
        /// Filled from the prms child element; null if the document has no prms element.
        /// </summary>
        private filePrms prmsField;

        /// <summary>
        /// Filled from the device child element; null when it is absent, as it is on a newly
        /// constructed instance.
        /// </summary>
        private fileDevice deviceField;

        /// <summary>
        /// Backing field for the format attribute of the root element; null when the attribute is
        /// missing.
        /// </summary>
        private string formatField;

        private string versionField;

        private string nameField;

        private string authorField;

        /// <remarks>
        /// prms
        /// </remarks>
        public filePrms prms
        {
            get
            {
                return this.prmsField;
            }
            set
            {
                this.prmsField = value;
            }
        }

        /// <remarks>
        /// device
        /// </remarks>
        public fileDevice device
        {
            get
            {
                return this.deviceField;
            }
            set
            {
                this.deviceField = value;
            }
        }
        /// <remarks>
        /// format (属性)
        /// </remarks>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string format
        {
            get
            {
                return this.formatField;
            }
            set
            {
                this.formatField = value;
            }
        }

        /// <remarks>
        /// version (属性)
        /// </remarks>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        /// <remarks>
        /// name (属性)
        /// </remarks>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks>
        /// author(属性)
        /// </remarks>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string author
        {
            get
            {
                return this.authorField;
            }
            set
            {
                this.authorField = value;
            }
        }
    }

    /// <summary>
    /// Holds the prms element's children; each property is read from a child element of the same
    /// name.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class filePrms
    {

        /// <summary>
        /// Stored as a 32-bit int, so the element text must parse as an integer in int range or
        /// deserialization fails; a missing element leaves 0.
        /// </summary>
        private int created_timeField;

        private int time_diffField;

        /// <summary>
        /// Like created_time, an absent element leaves 0, which cannot be told apart from an
        /// explicit zero bias.
        /// </summary>
        private int std_biasField;

        private int dst_biasField;

        public int created_time
        {
            get
            {
                return this.created_timeField;
            }
            set
            {
                this.created_timeField = value;
            }
        }

        public int time_diff
        {
            get
            {
                return this.time_diffField;
            }
            set
            {
                this.time_diffField = value;
            }
        }

        public int std_bias
        {
            get
            {
                return this.std_biasField;
            }
            set
            {
                this.std_biasField = value;
            }
        }

        public int dst_bias
        {
            get
            {
                return this.dst_biasField;
            }
            set
            {
                this.dst_biasField = value;
            }
        }
    }


    /// <summary>
    /// Holds the device element: serial, model and name are attributes, and the channels are child
    /// elements.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class fileDevice
    {

        private fileDeviceCH[] chField;

        private string serialField;

        private string modelField;

        private string nameField;

        /// <summary>
        /// XmlElement with name ch maps each repeated ch element directly under device to one array
        /// item, with no wrapping element around the list.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ch")]
        public fileDeviceCH[] ch
        {
            get
            {
                return this.chField;
            }
            set
            {
                this.chField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string serial
        {
            get
            {
                return this.serialField;
            }
            set
            {
                this.serialField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string model
        {
            get
            {
                return this.modelField;
            }
            set
            {
                this.modelField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    /// <summary>
    /// Holds one ch element; name through lower_limit are child elements, while num and state are
    /// attributes of ch itself.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class fileDeviceCH
    {

        private string nameField;

        /// <summary>
        /// Kept as text, so the serializer accepts any content and a caller must parse the time
        /// itself.
        /// </summary>
        private string unix_timeField;

        private string idField;

        /// <summary>
        /// value, unit and the two limits are plain strings; any numeric conversion happens outside
        /// this class.
        /// </summary>
        private string valueField;

        private string unitField;

        private string upper_limitField;

        private string lower_limitField;

        private int numField;

        private int stateField;

        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public string unix_time
        {
            get
            {
                return this.unix_timeField;
            }
            set
            {
                this.unix_timeField = value;
            }
        }

        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        public string unit
        {
            get
            {
                return this.unitField;
            }
            set
            {
                this.unitField = value;
            }
        }

        public string upper_limit
        {
            get
            {
                return this.upper_limitField;
            }
            set
            {
                this.upper_limitField = value;
            }
        }

        public string lower_limit
        {
            get
            {
                return this.lower_limitField;
            }
            set
            {
                this.lower_limitField = value;
            }
        }

        /// <summary>
        /// num must be an integer attribute; non-numeric text makes deserialization fail, and a
        /// missing attribute leaves 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int num
        {
            get
            {
                return this.numField;
            }
            set
            {
                this.numField = value;
            }
        }

        /// <summary>
        /// state follows the same integer rule as num.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int state
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }
    }
}
