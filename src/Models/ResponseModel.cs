/*
 * Builds a reply frame as bytes. It writes a text status line R=<ResponseCode>,<Flg> in the
 * constructor's encoding, then CR LF, then appends DataList unchanged when it has items.
 */
using System.Collections.Generic;
using System.Text;

namespace CaoProv.FenteVia.TR7nw.Models
{
    public class ResponseModel
    {
        public Encoding ResponseEncoding { get; private set; }

        public int ResponseCode { get; set; }

        public int? Flg { get; set; }

        public List<byte> DataList { get; set; }
        
        public ResponseModel(Encoding encoding)
        {
            ResponseEncoding = encoding;
        }
        public List<byte> CreateResponse()
        {
            var retList = new List<byte>();
            // A null Flg is written as 0, so ResponseCode 2 with no flag gives R=2,0, while Flg 5
            // gives R=2,5.
            var responseStr = string.Format("R={0},{1}", ResponseCode, Flg.HasValue ? Flg.ToString() : "0");
            retList.AddRange(ResponseEncoding.GetBytes(responseStr));
            retList.Add(0x0d);
            retList.Add(0x0a);

            if(DataList != null&& DataList.Count>0)
            {
                retList.AddRange(DataList);
            }

            return retList;
        }
    }
}
