using System.Collections.Generic;

namespace CaoProv.FenteVia.TR7nw.Models.SendData
{
    /// <summary>
    /// 単位を変更するリクエスト受信
    /// </summary>
    public class ViewUnitChangeModel : SendDataBase
    {
        /// <summary>
        /// 表示単位のデータ。 使用しない場合は0x00を設定する。
        /// </summary>
        /// <remarks>
        /// 0x00：使用しない
        /// 0x01：絶対温度[℃]
        /// 0x02：絶対温度[℉]
        /// 0x03：絶対温度[k]
        /// 0x04：相対湿度[%]
        /// 0x05：絶対湿度[g/m3]
        /// 0x06：絶対湿度[mg/m3]
        /// 0x07：気圧[kpa]
        /// 0x08：気圧[hpa]
        /// 0x09：気圧[mbar]
        /// 0x0A：気圧[mmHg]
        /// 0x0B：気圧[mmH2O]
        /// </remarks>
        public byte ViewUnitValue { get; set; }

        /// <summary>
        /// データ送信のための情報リストを返す
        /// </summary>
        /// <returns></returns>
        public override List<int> GetCommandPartsList()
        {
            return new List<int>
            {
                55, 0, 4, 0, ViewUnitValue, 0, 0, 0
            };
        }
    }
}
