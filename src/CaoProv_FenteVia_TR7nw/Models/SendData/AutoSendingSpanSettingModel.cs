/*
 * Builds the command for changing the automatic send span: ten fixed values, then the four bytes
 * of SendSpan, then AddDefaultValue is called with 56.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CaoProv.FenteVia.TR7nw.Models.SendData
{
    /// <summary>
    /// 送信スパン設定リクエスト受信クラス
    /// </summary>
    public class AutoSendingSpanSettingModel : SendDataBase
    {
        /// <summary>
        /// 送信スパンの値
        /// </summary>
        public uint SendSpan { get; set; }

        /// <summary>
        /// データ送信のための情報リストを返す
        /// </summary>
        /// <returns></returns>
        public override List<int> GetCommandPartsList()
        {
            // BitConverter follows the machine's byte order; on a little-endian host, SendSpan 600
            // gives 88, 2, 0, 0.
            var byteList = BitConverter.GetBytes(SendSpan);
            var list = new List<int>()
            {
                108, 0, 66, 0, 192, 0, 1, 0, 0, 0,
                (int)byteList[0], (int)byteList[1], (int)byteList[2], (int)byteList[3] 
            };
            AddDefaultValue(list, 56);
            return list;
        }
    }
}
