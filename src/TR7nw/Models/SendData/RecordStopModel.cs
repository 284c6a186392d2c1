/*
 * Supplies the fixed command that ends recording; having no fields, it always returns the same
 * eight values.
 */
namespace CaoProv.FenteVia.TR7nw.Models.SendData
{
    using System.Collections.Generic;

    /**
     * 計測を終了するコマンド
     */
    public class RecordStopModel : SendDataBase
    {
        public override List<int> GetCommandPartsList()
        {
            return new List<int>(new int[] {50, 0, 4, 0, 0, 0, 0, 0}); // 50 00 04 00 00 00 00 00
        }
    }
}
