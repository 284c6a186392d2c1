/*
 * Frames a subclass's command list. CreateResponse puts CommnadCount and a zero first, appends
 * GetCommandPartsList, then adds a two-byte sum over everything before it, low byte first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CaoProv.FenteVia.TR7nw.Models.SendData
{
    /// <summary>
    /// 送信データ基底クラス
    /// </summary>
    public abstract class SendDataBase
    {
        /// <summary>
        /// The count starts at 1 and goes out as the first byte of every framed message.
        /// </summary>
        int _commandCount = 1;

        public abstract List<int> GetCommandPartsList();

        public int CommnadCount
        {
            get { return _commandCount; }
            set { _commandCount = value; }
        }

        public bool Enable { get; set; }

        /// <summary>
        /// Appends addCount default values, which are 0 for both int and byte. A zero or negative
        /// count appends nothing.
        /// </summary>
        protected void AddDefaultValue<T>(List<T> targetList, int addCount)
        {
            for (int i = 0; i < addCount; i++)
            {
                targetList.Add(default(T));
            }
        }

        public List<byte> CreateResponse()
        {
            var commandList = new List<int>() { CommnadCount, 0 };
            commandList.AddRange(GetCommandPartsList());
            // The checksum covers the count prefix too. NameEditModel with all names null sums to
            // 1 + 86 + 64 = 151, which is appended as 0x97 0x00, for 72 bytes in all.
            var checkSum = commandList.Sum();
            commandList.Add(checkSum & 0xff);
            commandList.Add((checkSum >> 8) & 0xff);

            var retList = new List<byte>();
            // Convert.ToByte throws OverflowException for any entry outside 0 to 255, for example
            // a CommnadCount of 256.
            commandList.ForEach(item => retList.Add(Convert.ToByte(item)));
            return retList;
        }
    }
}
