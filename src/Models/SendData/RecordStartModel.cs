/*
 * Lays out a record-start request. GetCommandPartsList returns 76 entries for
 * SendDataBase.CreateResponse, and GetDataPartsList returns the same fields from the address
 * onward as 68 bytes. Both place the two-byte record span, the channel 1 and channel 2 attribute
 * bytes and the record mode at fixed offsets, separated by runs of zeros.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CaoProv.FenteVia.TR7nw.Models.SendData
{
    /// <summary>
    /// 記録開始モデル
    /// </summary>
    public class RecordStartModel:SendDataBase
    {
        /// <summary>
        /// Public selector values 1 to 4, which differ from the byte codes in the private
        /// RecordAttribute enum.
        /// </summary>
        public enum ChRecordAttribute:byte
        {
            /// <summary>
            /// 温度
            /// </summary>
            TempC =1,
            /// <summary>
            /// 高温温度
            /// </summary>
            TempF =2,
            /// <summary>
            /// 湿度
            /// </summary>
            Humidity=3,
            /// <summary>
            /// 高温湿度
            /// </summary>
            HightHumidity=4,
        }
        /// <summary>
        /// Any ushort is accepted here. The 10 to 28800 range and the 10-second steps in the
        /// summary are not checked.
        /// </summary>
        ushort recodrSpan;
        /// <summary>
        /// 記録間隔
        /// 10~28800秒
        /// 10秒単位
        /// </summary>
        public ushort RecordSpan
        {
            get { return recodrSpan;}
            set {recodrSpan=value; }
        }
        private enum RecordAttribute:byte
        {
            /// <summary>
            /// 温度
            /// </summary>
            TempC=0x0D,
            /// <summary>
            /// 高温温度
            /// </summary>
            TempF=0x0E,
            Humidity=0xD0,
            HightHumidity=0xD1,
        }

        /// <summary>
        /// チャネル1記録属性
        /// </summary>
        public byte Ch1RecordAttribute { get; set; }


        /// <summary>
        /// チャネル2記録属性
        /// </summary>
        public byte Ch2RecordAttribute { get; set; }

        byte _recordMode;
        /// <summary>
        /// 記録モード
        /// </summary>
        public byte RecordMode
        {
            get { return _recordMode; }
            set { _recordMode = value; }
        }
        private byte convertRecordAttribute(byte chRecordAttribute)
        {
            var recordAttribute = default(RecordAttribute);
            switch (chRecordAttribute)
            {
                case (byte)ChRecordAttribute.TempC:
                    recordAttribute = RecordAttribute.TempC;
                    break;
                case (byte)ChRecordAttribute.TempF:
                    recordAttribute = RecordAttribute.TempF;
                    break;
                case (byte)ChRecordAttribute.Humidity:
                    recordAttribute = RecordAttribute.Humidity;
                    break;
                case (byte)ChRecordAttribute.HightHumidity:
                    recordAttribute = RecordAttribute.HightHumidity;
                    break;
            }
            return (byte)recordAttribute;
        }
        public override List<int> GetCommandPartsList()
        {
            // The record span goes out in host byte order: 600 = 0x0258 becomes 58 02 on a
            // little-endian machine.
            var recordSpanByteArray = BitConverter.GetBytes(RecordSpan);
            // Entries 8 to 11 (61, 0, 64, 0) are the address that GetDataPartsList starts with as
            // 0x3d 0x00 0x40 0x00, so everything from there on matches between the two lists.
            var retList = new List<int>()
            {
                50, 0,      //コマンドサイズ
                4,  0,      //コマンド番号
                0,0,0,0,    //機能選択モード

                61, 0, 64,0//アドレス

            };
            retList.Add(recordSpanByteArray[0]);
            retList.Add(recordSpanByteArray[1]);


            AddDefaultValue<int>(retList, 30);

            // The channel attributes and the mode are copied as raw bytes, with no mapping applied
            // to them.
            retList.Add(Ch1RecordAttribute);
            retList.Add(Ch2RecordAttribute);
            AddDefaultValue<int>(retList, 9);

            retList.Add(RecordMode);
            // Count: 12 header entries, 2 span, 30 zeros, 2 attributes, 9 zeros, 1 mode and 20
            // zeros make 76.
            AddDefaultValue<int>(retList, 20);

            return retList;
        }   
        /// <summary>
        /// Returns the command list without its first eight entries, already as bytes: 4 address +
        /// 2 span + 30 + 2 + 9 + 1 + 20 = 68. A change to one layout has to be mirrored in the
        /// other.
        /// </summary>
        public List<byte> GetDataPartsList()
        {
            var recordSpanByteArray = BitConverter.GetBytes(RecordSpan);
            var retList = new List<byte>()
            {
                0x3d,0x00,  //アドレス
                0x40,0x00,
                recordSpanByteArray[0],recordSpanByteArray[1]
            };
            AddDefaultValue<byte>(retList, 30);

            retList.Add(Ch1RecordAttribute);
            retList.Add(Ch2RecordAttribute);
            AddDefaultValue<byte>(retList, 9);

            retList.Add(RecordMode);
            AddDefaultValue<byte>(retList, 20);
            return retList;
        }
    }
}
