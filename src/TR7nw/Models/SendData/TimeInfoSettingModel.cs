/*
 * Builds the time-information command as a list of values: a command header, then a payload of
 * length, time difference, summer-time flag and summer-time difference. GetDataPartsList returns
 * the same payload without the four-value header. Each short is split into two bytes in the host's
 * byte order, so on a little-endian host 540 (0x021C) becomes 0x1C, 0x02. SettingValueDataModel
 * fills these properties from a received settings block.
 */
namespace CaoProv.FenteVia.TR7nw.Models.SendData
{
    using System;
    using System.Collections.Generic;
    /**
     * 時刻情報指定コマンド(表２－３０)のBINARYデータ郡提供クラス
     * CommandCode = 108
     * SerialNo = アドレス指定
     * DataCode = 66
     * DataLength = 128
     */
    public class TimeInfoSettingModel : SendDataBase
    {
        /// <summary>
        /// Backs SummerTimeDifference and starts at 60 until it is set.
        /// </summary>
        private short _correctionValue = 60;

        public short TimeDifference { get; set; }
        public bool SummerTimeEnable { get; set; }

        public short SummerTimeDifference { set { this._correctionValue = value; } get { return this._correctionValue; } }

        public override List<int> GetCommandPartsList()
        {
            byte[] _timeDifferenceBytes = BitConverter.GetBytes(this.TimeDifference);
            byte[] _summerTimeDifferenceBytes = BitConverter.GetBytes(this.SummerTimeDifference);
            // After the command number and data code, 0x80, 0x00 encodes the length of 128, low
            // byte first. The flag becomes 1 or 0 and is followed by a zero padding byte.
            List<int> retList = new List<int> {
                (int)ReqestParamVal.ReserveCommandNo108,
                0x00,
                (int)ReqestParamVal.SendDataCode66,
                0x00,
                0x80,
                0x00,
                _timeDifferenceBytes[0x00],
                _timeDifferenceBytes[0x01],
                Convert.ToByte(this.SummerTimeEnable),
                0x00,
                _summerTimeDifferenceBytes[0x00],
                _summerTimeDifferenceBytes[0x01]
            };

            // Both builders pass the same count of 58 to AddDefaultValue, so their tails match.
            this.AddDefaultValue(retList, 58);
            return retList;
        }

        /// <summary>
        /// Matches GetCommandPartsList from the length bytes onward but returns bytes instead of
        /// ints.
        /// </summary>
        public List<byte> GetDataPartsList()
        {
            byte[] _timeDifferenceBytes = BitConverter.GetBytes(this.TimeDifference);
            byte[] _summerTimeDifferenceBytes = BitConverter.GetBytes(this.SummerTimeDifference);
            List<byte> retList = new List<byte> {
                0x80,
                0x00,
                _timeDifferenceBytes[0x00],
                _timeDifferenceBytes[0x01],
                Convert.ToByte(this.SummerTimeEnable),
                0x00,
                _summerTimeDifferenceBytes[0x00],
                _summerTimeDifferenceBytes[0x01]
            };

            this.AddDefaultValue(retList, 58);
            return retList;
        }
    }
}
