/*
 * Packs four names into fixed 16-byte slots after a four-entry header, for
 * SendDataBase.CreateResponse to frame. Get16byteString decodes one such slot back into text with
 * this encoding or with one the caller passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CaoProv.FenteVia.TR7nw.Models.SendData
{
    /// <summary>
    /// 名称編集モデル
    /// </summary>
    public class NameEditModel:SendDataBase
    {
        public Encoding ConvertEncoding { get; private set; }
        public string DeviceName { get; set; }
        public string GroupName { get; set; }
        public string Ch1Name { get; set; }
        public string Ch2Name { get; set; }
        public NameEditModel(Encoding encoding)
        {
            ConvertEncoding = encoding;
        }
        /// <summary>
        /// The result has 4 header entries plus 4 × 16 name bytes, 68 entries in all, with the
        /// names in the order device, group, channel 1, channel 2.
        /// </summary>
        public override List<int> GetCommandPartsList()
        {
            var deviceNameByteList = getByteList(DeviceName, 16);
            var groupNameByteList = getByteList(GroupName, 16);
            var ch1NameByteList = getByteList(Ch1Name, 16);
            var ch2NameByteList = getByteList(Ch2Name, 16);
            var retList = new List<int>()
            {
                86,0,   //コマンドサイズ
                64,0    //アドレス

            };
            deviceNameByteList.ForEach(name => retList.Add(name));
            groupNameByteList.ForEach(name => retList.Add(name));
            ch1NameByteList.ForEach(name => retList.Add(name));
            ch2NameByteList.ForEach(name => retList.Add(name));

            return retList;
        }
        /// <summary>
        /// Each slot is exactly size bytes. A name that encodes to 16 bytes or fewer is
        /// zero-padded, while a null name, or one longer than 16 bytes, yields all zeros instead of
        /// a cut-off prefix. With ASCII, "AB" gives two bytes followed by 14 zeros.
        /// </summary>
        private List<byte> getByteList(string targetStr,int size)
        {
            var retList = new List<byte>(size);
            if(targetStr!=null)
            {
                var strByte = ConvertEncoding.GetBytes(targetStr);
                if (strByte.Length <= size)
                {
                    retList.AddRange(strByte);
                }
            }
          
            while(retList.Count<size)
            {
                retList.Add(0x00);
            }
            return retList;
        }
        public string Get16byteString(byte[] dataArray, int startIndex, Encoding targetEncoding = null)
        {
            targetEncoding = targetEncoding ?? ConvertEncoding;
            // Skip and Take shorten silently: fewer than 16 remaining bytes give a shorter string,
            // and a startIndex past the end gives an empty string. Zero padding is decoded too, so
            // the text may end in '\0' characters.
            var stringByte = dataArray.Skip(startIndex).Take(16).ToArray();
            return targetEncoding.GetString(stringByte);
        }
    }
}
