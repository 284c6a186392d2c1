/*
 * Decodes the binary settings block a device sends after its command line into this object's
 * fields and into the send-side models it owns. CreatePropeties positions the stream, reads
 * exactly 0x257 bytes and picks each value out at a fixed offset. The offsets fall into groups
 * starting at 0x00, 0x20, 0x40, 0x80, 0xC0, 0x12C and 0x160. Multi-byte values go through
 * BitConverter, so they are read in the host's byte order.
 */
namespace CaoProv.FenteVia.TR7nw.Models.RecieveData
{
    using CaoProv.FenteVia.TR7nw.Models.SendData;
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;

    public class SettingValueDataModel
    {
        internal TimeInfoSettingModel RecievedTimeInfoSetting { get; set; }
        internal NameEditModel RecievedNameEdit { get; set; }
        internal ViewUnitChangeModel RecievedViewChange { get; set; }
        internal AlertSettingModel RecievedAlertSetting { get; set; }
        internal AutoSendingSpanSettingModel RecievedAutoSendingSpanSetting { get; set; }
        internal RecordStartModel RecievedRecordStart { get; set; }

        internal uint SerialNo { get; set; } // Int32
        internal short DeviceVersion { get; set; } // Int16
        internal byte DevicePower { get; set; } // Int8
        internal byte RecordStatus { get; set; } // Int8
        internal short Ch1Slope { get; set; } // Int16
        internal short Ch1Segment { get; set; } // Int16
        internal short Ch2Slope { get; set; } // Int16
        internal short Ch2Segment { get; set; } // Int16
        internal byte RecordStartStatus { get; set; } // Int8
        internal byte AutoSendPresence { get; set; } // Int8
        internal uint RegisterCode { get; set; } // Int32
        internal byte BackupStatus { get; set; } // Int8
        internal byte[] MackAddress { get; set; }

        private readonly int SERIAL_NO_INDEX = 0x02;
        private readonly int DEVICE_VER_INDEX = 0x06;
        private readonly int DEVICE_POWER_INDEX = 0x08;
        private readonly int RECORD_STATUS_INDEX = 0x09;

        private readonly int RECORD_SPAN_INDEX = 0x00;
        private readonly int CH1_ATTRIBUTE_INDEX = 0x20;
        private readonly int CH2_ATTRIBUTE_INDEX = 0x21;
        private readonly int CH1_SLOPE_INDEX = 0x22;
        private readonly int CH1_SEGMENT_INDEX = 0x24;
        private readonly int CH2_SLOPE_INDEX = 0x26;
        private readonly int CH2_SEGMENT_INDEX = 0x28;
        private readonly int RECORD_START_STAUS_INDEX = 0x2A;
        private readonly int RECORD_MODE_INDEX = 0x2B;

        private readonly int ALERT_ENABLE = 0x40;
        private readonly int CH1_UPPER_LIMIT_VALUE_INDEX = 0x42;
        private readonly int CH1_LOW_LIMIT_VALUE_INDEX = 0x44;
        private readonly int CH1_JUDGE_TIME_INDEX = 0x46;
        private readonly int CH2_UPPER_LIMIT_VALUE_INDEX = 0x48;
        private readonly int CH2_LOW_LIMIT_VALUE_INDEX = 0x4A;
        private readonly int CH2_JUDGE_TIME_INDEX = 0x4C;

        private readonly int AUTO_SEND_PRESENCE_INDEX = 0x80;
        private readonly int SEND_SAPN_INDEX = 0x84;

        private readonly int DEVICE_NAME_INDEX = 0xC0;
        private readonly int GROUP_NAME_INDEX = 0xD0;
        private readonly int CH1_NAME_INDEX = 0xE0;
        private readonly int CH2_NAME_INDEX = 0xF0;

        private readonly int REGISTER_CODE_INDEX = 0x12C;
        private readonly int BACKUP_STATUS_INDEX = 0x130;
        private readonly int MAC_ADDRES_INDEX = 0x134;

        private readonly int TIME_DIFF_INDEX = 0x160;
        private readonly int SUMMER_TIME_FLG_INDEX = 0x162;
        private readonly int SUMMER_TIME_DIFF_INDEX = 0x164;

        /// <summary>
        /// With no encoding given, the name fields are decoded as UTF-8.
        /// </summary>
        public SettingValueDataModel()
        {
            init(Encoding.UTF8);
        }

        public SettingValueDataModel(Encoding encodiing)
        {
            init(encodiing);
        }

        /// <summary>
        /// All six owned models are created before any parsing, so CreatePropeties can assign into
        /// them directly.
        /// </summary>
        private void init(Encoding encodiing)
        {
            this.RecievedTimeInfoSetting = new TimeInfoSettingModel();
            this.RecievedNameEdit = new NameEditModel(encodiing);
            this.RecievedAlertSetting = new AlertSettingModel();
            this.RecievedViewChange = new ViewUnitChangeModel();
            this.RecievedRecordStart = new RecordStartModel();
            this.RecievedAutoSendingSpanSetting = new AutoSendingSpanSettingModel();
        }

        /// <summary>
        /// Requires a seekable stream, because the start offset is set through Position.
        /// </summary>
        public void CreatePropeties(Stream stream, int startIndex)
        {
            stream.Position = startIndex;

            // The block is 0x257 = 599 bytes. Its last offset in use is the MAC address at 0x134
            // plus 6 bytes, and the time fields end at 0x166, so every read below stays inside the
            // buffer.
            int mustRecieveBytes = 0x257;
            byte[] values = new byte[0x257];
            int remaining = mustRecieveBytes;
            // hoge counts the bytes read so far and is also the write offset into values.
            int hoge = 0x00;
            do
            {
                // Stream.Read may return fewer bytes than asked for, so the loop keeps reading.
                // For example, reads of 400 and then 199 bytes fill the buffer in two passes.
                int recieved = stream.Read(values, hoge, remaining);
                if (recieved == 0)
                {
                    break;
                }
                hoge += recieved;
                remaining -= recieved;
            } while (remaining > 0);

            // A stream that ends early stops the loop with hoge below 599 bytes, for example 400,
            // and throws before any field is assigned.
            if (values == null || hoge < mustRecieveBytes)
            {
                throw new EndOfStreamException();
            }

            // The record span at offset 0 and the serial number at offset 2 sit side by side: two
            // bytes, then four bytes ending at offset 6.
            this.RecievedRecordStart.RecordSpan = BitConverter.ToUInt16(values, this.RECORD_SPAN_INDEX);
            this.SerialNo = BitConverter.ToUInt32(values, this.SERIAL_NO_INDEX);
            this.DeviceVersion = BitConverter.ToInt16(values, this.DEVICE_VER_INDEX);
            this.DevicePower = values[this.DEVICE_POWER_INDEX];
            this.RecordStatus = values[this.RECORD_STATUS_INDEX];

            this.RecievedRecordStart.Ch1RecordAttribute = values[this.CH1_ATTRIBUTE_INDEX];
            this.RecievedRecordStart.Ch2RecordAttribute = values[this.CH2_ATTRIBUTE_INDEX];
            this.Ch1Slope = BitConverter.ToInt16(values, this.CH1_SLOPE_INDEX);
            this.Ch1Segment = BitConverter.ToInt16(values, this.CH1_SEGMENT_INDEX);
            this.Ch2Slope = BitConverter.ToInt16(values, this.CH2_SLOPE_INDEX);
            this.Ch2Segment = BitConverter.ToInt16(values, this.CH2_SEGMENT_INDEX);

            this.RecordStartStatus = values[this.RECORD_START_STAUS_INDEX];
            this.RecievedRecordStart.RecordMode = values[this.RECORD_MODE_INDEX];

            // The enable byte is stored as-is. The four limit values pass through
            // ConvertViewLimitValue, while the judgment times are stored raw.
            this.RecievedAlertSetting.AlertEnableByteValue = values[ALERT_ENABLE];
            this.RecievedAlertSetting.Ch1UpperLimitValue =
                this.RecievedAlertSetting.ConvertViewLimitValue(
                    BitConverter.ToUInt16(values, CH1_UPPER_LIMIT_VALUE_INDEX));
            this.RecievedAlertSetting.Ch1lowerLimitValue =
                this.RecievedAlertSetting.ConvertViewLimitValue(
                    BitConverter.ToUInt16(values, CH1_LOW_LIMIT_VALUE_INDEX));
            this.RecievedAlertSetting.Ch1JudgmentTime = BitConverter.ToUInt16(values, CH1_JUDGE_TIME_INDEX);
            this.RecievedAlertSetting.Ch2UpperLimitValue =
                this.RecievedAlertSetting.ConvertViewLimitValue(
                    BitConverter.ToUInt16(values, CH2_UPPER_LIMIT_VALUE_INDEX));
            this.RecievedAlertSetting.Ch2lowerLimitValue =
                this.RecievedAlertSetting.ConvertViewLimitValue(
                    BitConverter.ToUInt16(values, CH2_LOW_LIMIT_VALUE_INDEX));
            this.RecievedAlertSetting.Ch2JudgmentTime = BitConverter.ToUInt16(values, CH2_JUDGE_TIME_INDEX);

            this.AutoSendPresence = values[this.AUTO_SEND_PRESENCE_INDEX];
            this.RecievedAutoSendingSpanSetting.SendSpan = BitConverter.ToUInt32(values, this.SEND_SAPN_INDEX);

            // Each name occupies a 16-byte slot: 0xC0, 0xD0, 0xE0 and 0xF0. They are decoded with
            // the encoding given to NameEditModel in init.
            this.RecievedNameEdit.DeviceName = this.RecievedNameEdit.Get16byteString(values, DEVICE_NAME_INDEX);
            this.RecievedNameEdit.GroupName = this.RecievedNameEdit.Get16byteString(values, GROUP_NAME_INDEX);
            this.RecievedNameEdit.Ch1Name = this.RecievedNameEdit.Get16byteString(values, CH1_NAME_INDEX);
            this.RecievedNameEdit.Ch2Name = this.RecievedNameEdit.Get16byteString(values, CH2_NAME_INDEX);

            this.RegisterCode = BitConverter.ToUInt32(values, this.REGISTER_CODE_INDEX);
            this.BackupStatus = values[this.BACKUP_STATUS_INDEX];
            // Copies the six bytes starting at 0x134 into a new array.
            this.MackAddress = values.Skip(this.MAC_ADDRES_INDEX).Take(0x06).ToArray();

            this.RecievedTimeInfoSetting.TimeDifference = BitConverter.ToInt16(values, this.TIME_DIFF_INDEX);
            // Only a byte equal to exactly 0x01 enables summer time; any other value disables it.
            this.RecievedTimeInfoSetting.SummerTimeEnable = (values[this.SUMMER_TIME_FLG_INDEX] == 0x01);
            this.RecievedTimeInfoSetting.SummerTimeDifference = BitConverter.ToInt16(values, this.SUMMER_TIME_DIFF_INDEX);
        }
    }
}
