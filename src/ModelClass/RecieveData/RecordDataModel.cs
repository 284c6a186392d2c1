using System.Xml.Serialization;

namespace CaoProv.FenteVia.TR7nw.Models.RecieveData
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "file")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class RecordDataModel
    {

        private fileBase baseField;

        private fileGroup groupField;

        private string formatField;

        private decimal versionField;

        private string nameField;

        public fileBase @base
        {
            get
            {
                return this.baseField;
            }
            set
            {
                this.baseField = value;
            }
        }

        public fileGroup group
        {
            get
            {
                return this.groupField;
            }
            set
            {
                this.groupField = value;
            }
        }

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

        /// <summary>
        /// Parsed as a decimal in the culture-invariant XML number format. For example,
        /// version="1.2" gives 1.2m whatever the machine's locale is, while "1,2" does not parse.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal version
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

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class fileBase
        {

            private string serialField;

            private string modelField;

            private string nameField;

            /// <summary>
            /// time_diff is an unsigned 16-bit value, so text that is negative, fractional or above
            /// 65535 fails to deserialize.
            /// </summary>
            private ushort time_diffField;

            /// <summary>
            /// std_bias and dst_bias are single bytes, so only 0 to 255 parses and a negative bias
            /// cannot be held in this model.
            /// </summary>
            private byte std_biasField;

            private byte dst_biasField;

            /// <summary>
            /// Typed object, so the serializer imposes no numeric or text type on
            /// &lt;time_zone&gt;. Code reading it has to check what it actually received.
            /// </summary>
            private object time_zoneField;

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

            public ushort time_diff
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

            public byte std_bias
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

            public byte dst_bias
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

            public object time_zone
            {
                get
                {
                    return this.time_zoneField;
                }
                set
                {
                    this.time_zoneField = value;
                }
            }
        }

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class fileGroup
        {

            /// <summary>
            /// The group's num is a byte, which limits it to 0 to 255.
            /// </summary>
            private byte numField;

            private string nameField;

            /// <summary>
            /// A group holds exactly one remote object. The channel list lives inside that remote,
            /// not directly in the group.
            /// </summary>
            private fileGroupRemote remoteField;

            public byte num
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

            public fileGroupRemote remote
            {
                get
                {
                    return this.remoteField;
                }
                set
                {
                    this.remoteField = value;
                }
            }
        }

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class fileGroupRemote
        {

            private string serialField;

            private string modelField;

            private byte numField;

            private string nameField;

            /// <summary>
            /// rssi is typed object like time_zone, so its content is not converted to a number
            /// here.
            /// </summary>
            private object rssiField;

            /// <summary>
            /// An array, so a single remote can carry any number of channels, each read from its
            /// own &lt;ch&gt; element.
            /// </summary>
            private fileGroupRemoteCH[] chField;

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

            public byte num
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

            public object rssi
            {
                get
                {
                    return this.rssiField;
                }
                set
                {
                    this.rssiField = value;
                }
            }

            /// <summary>
            /// XmlElement("ch") makes each array item a direct &lt;ch&gt; child of &lt;remote&gt;
            /// with no wrapping element. Without it, the serializer would expect a &lt;ch&gt;
            /// wrapper holding &lt;fileGroupRemoteCH&gt; items.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("ch")]
            public fileGroupRemoteCH[] ch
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
        }

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class fileGroupRemoteCH
        {

            /// <summary>
            /// Channel number as a byte, read from the &lt;num&gt; element inside each &lt;ch&gt;.
            /// </summary>
            private byte numField;

            /// <summary>
            /// scale_expr is typed object, so whatever &lt;scale_expr&gt; contains is not parsed
            /// into a number or a string here.
            /// </summary>
            private object scale_exprField;

            private string nameField;

            private fileGroupRemoteCHCurrent currentField;

            private fileGroupRemoteCHRecord recordField;

            public byte num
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

            public object scale_expr
            {
                get
                {
                    return this.scale_exprField;
                }
                set
                {
                    this.scale_exprField = value;
                }
            }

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

            public fileGroupRemoteCHCurrent current
            {
                get
                {
                    return this.currentField;
                }
                set
                {
                    this.currentField = value;
                }
            }

            public fileGroupRemoteCHRecord record
            {
                get
                {
                    return this.recordField;
                }
                set
                {
                    this.recordField = value;
                }
            }
        }

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class fileGroupRemoteCHCurrent
        {

            /// <summary>
            /// unix_time is an unsigned 32-bit number, so negative text or values above 4294967295
            /// fail to parse. The time_str beside it is kept as raw text and is not checked against
            /// this number.
            /// </summary>
            private uint unix_timeField;

            private string time_strField;

            /// <summary>
            /// value is an element with its own type. Its text goes to Value and its valid
            /// attribute goes to valid, as in &lt;value valid="true"&gt;21.5&lt;/value&gt;.
            /// </summary>
            private fileGroupRemoteCHCurrentValue valueField;

            private string unitField;

            /// <summary>
            /// batt is a byte, so only 0 to 255 is accepted.
            /// </summary>
            private byte battField;

            public uint unix_time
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

            public string time_str
            {
                get
                {
                    return this.time_strField;
                }
                set
                {
                    this.time_strField = value;
                }
            }

            public fileGroupRemoteCHCurrentValue value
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

            public byte batt
            {
                get
                {
                    return this.battField;
                }
                set
                {
                    this.battField = value;
                }
            }
        }

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class fileGroupRemoteCHCurrentValue
        {

            /// <summary>
            /// Parsed as an XML boolean, so true, false, 1 and 0 are accepted. Other spellings,
            /// such as True or yes, make deserialization fail.
            /// </summary>
            private bool validField;

            private decimal valueField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public bool valid
            {
                get
                {
                    return this.validField;
                }
                set
                {
                    this.validField = value;
                }
            }

            /// <summary>
            /// XmlText maps Value to the element's own text content, so the number sits between the
            /// tags rather than in an attribute. It must be a decimal in invariant format.
            /// </summary>
            [System.Xml.Serialization.XmlTextAttribute()]
            public decimal Value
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
        }

        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class fileGroupRemoteCHRecord
        {

            /// <summary>
            /// type, data_id, interval and count in &lt;record&gt; are bytes, each limited to 0 to
            /// 255.
            /// </summary>
            private byte typeField;

            /// <summary>
            /// Like the unix_time in current, this is an unsigned 32-bit number, here belonging to
            /// the record block.
            /// </summary>
            private uint unix_timeField;

            private byte data_idField;

            private byte intervalField;

            private byte countField;

            /// <summary>
            /// data keeps the raw text of &lt;data&gt;. This model does no splitting or decoding of
            /// it.
            /// </summary>
            private string dataField;

            public byte type
            {
                get
                {
                    return this.typeField;
                }
                set
                {
                    this.typeField = value;
                }
            }

            public uint unix_time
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

            public byte data_id
            {
                get
                {
                    return this.data_idField;
                }
                set
                {
                    this.data_idField = value;
                }
            }

            public byte interval
            {
                get
                {
                    return this.intervalField;
                }
                set
                {
                    this.intervalField = value;
                }
            }

            public byte count
            {
                get
                {
                    return this.countField;
                }
                set
                {
                    this.countField = value;
                }
            }

            public string data
            {
                get
                {
                    return this.dataField;
                }
                set
                {
                    this.dataField = value;
                }
            }
        }

    }


}
