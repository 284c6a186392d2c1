/*
 * Turns the alert settings for two channels into the int list that SendDataBase.CreateResponse
 * frames and checksums. Six enable flags share one byte through a private Flags enum, and each
 * bool property sets or clears its own bit. Limits are floats encoded as two-byte values, and
 * judgment times are raw ushorts. GetCommandPartsList lays out a fixed header, the flag byte, the
 * channel 1 fields, the channel 2 fields and 50 zero entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CaoProv.FenteVia.TR7nw.Models.SendData
{
    /// <summary>
    /// 警報設定モデル
    /// </summary>
    public class AlertSettingModel:SendDataBase
    {
        /// <summary>
        /// Only bits 0x01 to 0x20 are named. 0x40 and 0x80 can still be stored through
        /// AlertEnableByteValue and are sent unchanged.
        /// </summary>
        [Flags]
        private enum AlertEnableBit : byte
        {
            /// <summary>
            /// Ch.1 Low警報
            /// </summary>
            Ch1Low = 0x01,
            /// <summary>
            /// Ch.1 High警報
            /// </summary>
            Ch1High = 0x02,
            /// <summary>
            /// Ch.2 Low警報
            /// </summary>
            Ch2Low = 0x04,
            /// <summary>
            /// Ch.2 High警報
            /// </summary>
            Ch2High = 0x08,
            /// <summary>
            /// Ch.1 センサ異常
            /// </summary>
            CH1Sensor = 0x10,
            /// <summary>
            /// Ch.2 センサ異常
            /// </summary>
            CH2Sensor = 0x20,
        }
        /// <summary>
        /// The single store behind all six bool properties and the byte property, so setting
        /// AlertEnableByteValue replaces every flag at once.
        /// </summary>
        private AlertEnableBit alertEnableValue;

        /// <summary>
        /// 警報設定
        /// </summary>
        public byte AlertEnableByteValue
        {
            get { return (byte)alertEnableValue; }
            set { alertEnableValue = (AlertEnableBit)value; }
        }
        public bool Ch1LowEnable
        {
            get
            {
                return alertEnableValue.HasFlag(AlertEnableBit.Ch1Low);
            }
            set
            {
                // Sets or clears only the Ch1Low bit. With flags 0x05, assigning false gives 0x05
                // & ~0x01 = 0x04, and assigning true to 0x04 gives back 0x05. The other five
                // setters follow the same pattern with their own bit.
                alertEnableValue= (AlertEnableBit)(value ? (byte)alertEnableValue | (byte)AlertEnableBit.Ch1Low : (byte)alertEnableValue & ~((byte)AlertEnableBit.Ch1Low));
            }
        }
        public bool Ch1HighEnable
        {
            get
            {
                return alertEnableValue.HasFlag(AlertEnableBit.Ch1High);
            }
            set
            {
                alertEnableValue = (AlertEnableBit)(value ? (byte)alertEnableValue | (byte)AlertEnableBit.Ch1High : (byte)alertEnableValue & ~((byte)AlertEnableBit.Ch1High));
            }
        }
        public bool Ch2LowEnable
        {
            get
            {
                return alertEnableValue.HasFlag(AlertEnableBit.Ch2Low);
            }
            set
            {
                alertEnableValue = (AlertEnableBit)(value ? (byte)alertEnableValue | (byte)AlertEnableBit.Ch2Low : (byte)alertEnableValue & ~((byte)AlertEnableBit.Ch2Low));
            }
        }
        public bool Ch2HighEnable
        {
            get
            {
                return alertEnableValue.HasFlag(AlertEnableBit.Ch2High);
            }
            set
            {
                alertEnableValue = (AlertEnableBit)(value ? (byte)alertEnableValue | (byte)AlertEnableBit.Ch2High : (byte)alertEnableValue & ~((byte)AlertEnableBit.Ch2High));
            }
        }
        public bool CH1SensorEnable
        {
            get
            {
                return alertEnableValue.HasFlag(AlertEnableBit.CH1Sensor);
            }
            set
            {
                alertEnableValue = (AlertEnableBit)(value ? (byte)alertEnableValue | (byte)AlertEnableBit.CH1Sensor : (byte)alertEnableValue & ~((byte)AlertEnableBit.CH1Sensor));
            }
        }
        public bool CH2SensorEnable
        {
            get
            {
                return alertEnableValue.HasFlag(AlertEnableBit.CH2Sensor);
            }
            set
            {
                alertEnableValue = (AlertEnableBit)(value ? (byte)alertEnableValue | (byte)AlertEnableBit.CH2Sensor : (byte)alertEnableValue & ~((byte)AlertEnableBit.CH2Sensor));
            }
        }
        /// <summary>
        /// Ch.1 上限値
        /// </summary>
        public float Ch1UpperLimitValue { get; set; }
        /// <summary>
        /// Ch.1 下限値
        /// </summary>
        public float Ch1lowerLimitValue { get; set; }
        /// <summary>
        /// Ch.1 警報判定時間
        /// </summary>
        public ushort Ch1JudgmentTime { get; set; }
        /// <summary>
        /// Ch.2 上限値
        /// </summary>
        public float Ch2UpperLimitValue { get; set; }
        /// <summary>
        /// Ch.2 下限値
        /// </summary>
        public float Ch2lowerLimitValue { get; set; }
        /// <summary>
        /// Ch.2 警報判定時間
        /// </summary>
        public ushort Ch2JudgmentTime { get; set; }

        /// <summary>
        /// Reverses the encoding in getByteList: 1255 gives (1255 - 1000) / 10 = 25.5, and 875
        /// gives -12.5. The subtraction happens in int, so inputs under 1000 come out negative
        /// rather than wrapping.
        /// </summary>
        public float ConvertViewLimitValue(ushort value)
        {
            return (value - 1000) / 10f;
        }

        /// <summary>
        /// 上下限値をバイトリストへ変換
        /// 警報限界値可否判定は行わない
        /// </summary>
        /// <param name="limitValue">バイトリストへ変換する値</param>
        /// <returns></returns>
        private List<byte> getByteList(float limitValue)
        {
         
            var retList = new List<byte>(2);
            // Stores tenths offset by 1000, rounding down: 25.5 becomes floor(255) + 1000 = 1255,
            // and -12.5 becomes 875. Convert.ToUInt16 throws OverflowException when the result
            // leaves 0 to 65535, which happens for limits below -100.0 or from 6453.6 upward.
            ushort convertValue =Convert.ToUInt16(Math.Floor(limitValue * 10) + 1000);
            // BitConverter writes the ushort in host byte order, which is low byte first on
            // little-endian machines. For example, 1255 = 0x04E7 becomes E7 04.
            retList.AddRange(BitConverter.GetBytes(convertValue));
            while (retList.Count < 2)
            {
                retList.Add(0x00);
            }
            return retList;
        }

   

        /// <summary>
        /// Produces 70 entries: 8 header entries, then upper limit, lower limit and judgment time
        /// for each channel at two bytes each, then 50 zeros. Position alone identifies each field,
        /// so upper must stay before lower and channel 1 before channel 2.
        /// </summary>
        public override List<int> GetCommandPartsList()
        {
            // The flag byte is followed by a zero entry, which gives it a two-byte slot like the
            // fields after it.
            var retList = new List<int>()
            {
                108,0,      //コマンドサイズ
                66,0,       //コマンド番号
                0x80,0x03,  //アドレス
                Convert.ToByte(alertEnableValue),0
            };
            getByteList(Ch1UpperLimitValue).ForEach(item => retList.Add(item));
            getByteList(Ch1lowerLimitValue).ForEach(item => retList.Add(item));
            // The judgment time is written as a raw ushort, with no offset or scaling, in host
            // byte order.
            foreach(byte item in BitConverter.GetBytes(Ch1JudgmentTime))
            {
                retList.Add(item);
            }
            getByteList(Ch2UpperLimitValue).ForEach(item => retList.Add(item));
            getByteList(Ch2lowerLimitValue).ForEach(item => retList.Add(item));
            foreach (byte item in BitConverter.GetBytes(Ch2JudgmentTime))
            {
                retList.Add(item);
            }
            // Fifty zero entries pad the tail, and each becomes a 0x00 byte in the framed message.
            AddDefaultValue<int>(retList, 50);

            return retList;
        }
    }
}
