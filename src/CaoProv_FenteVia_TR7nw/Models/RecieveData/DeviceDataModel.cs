/*
 * Keeps the per-peer state for one device: the received data models and seven outgoing request
 * models, each switched on by its Enable flag. CreateResponse asks createCommandListInTurn for the
 * payload of the highest-priority pending request, which clears the Enable flags it served. It
 * then wraps that payload with a command count header and a 16-bit checksum. Repeated calls
 * therefore drain pending requests one frame at a time until HasChangeRequest turns false, while
 * InitEnableFlg drops them all at once. createCommandList is a variant that packs every enabled
 * request into one payload.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;

namespace CaoProv.FenteVia.TR7nw.Models.RecieveData
{
    /// <summary>
    /// データモデル
    /// </summary>
    public class DeviceDataModel
    {
        /// <summary>
        /// flg取得値用
        /// </summary>
        public readonly int FLG_DEFAULT = 0;
        /// <summary>
        /// 送受信フラグ用
        /// </summary>
        public readonly int FLG_SEND = 1;
        /// <summary>
        /// 送受信フラグ用
        /// </summary>
        public readonly int FLG_RECIEVE = 2;

        /// <summary>
        /// フラグ (=2)ではデータ要求、(=1)ではデータセット、(=0)では通信終了
        /// </summary>
        public int Flg { get; set; }

        /// <summary>
        /// 通信相手のIPエンドポイント情報
        /// </summary>
        public IPAddress IPEndPoint { get; private set; }

        /// <summary>
        /// 送信要求されている回数を記録
        /// </summary>
        private byte commandCount;



        /// <summary>
        /// 受信している現在値情報
        /// </summary>
        internal CurrentDataModel RecieveCurrentData { get; set; }
        /// <summary>
        /// 受信している記録データ情報
        /// </summary>
        internal RecordDataModel RecieveRecordData{ get; set; }
        /// <summary>
        /// 受信している設定値情報
        /// </summary>
        internal SettingValueDataModel RecieveSettingOrgValueData { get; set; }
        /// <summary>
        /// 受信しているアラート実況値情報
        /// </summary>
        internal AlertDataModel RecieveAlertData { get; set; }

        /// <summary>
        /// 記録停止リクエスト受信クラス
        /// </summary>
        internal SendData.RecordStopModel RecordStop { get; set; }
        /// <summary>
        /// 時刻設定リクエスト受信クラス
        /// </summary>
        internal SendData.TimeInfoSettingModel TimeInfoSetting { get; set; }
        /// <summary>
        /// 名称変更リクエスト受信クラス
        /// </summary>
        internal SendData.NameEditModel NameEdit { get; set; }
        /// <summary>
        /// 単位変更リクエスト受信クラス
        /// </summary>
        /// <remarks>
        /// 未テストです！！！
        /// </remarks>
        internal SendData.ViewUnitChangeModel ViewChange { get; set; }
        /// <summary>
        /// アラート設定リクエスト受信クラス
        /// </summary>
        internal SendData.AlertSettingModel AlertSetting { get; set; }
        /// <summary>
        /// 自動送信スパン変更
        /// </summary>
        /// <remarks>
        /// 未テストです！！！
        /// </remarks>
        internal SendData.AutoSendingSpanSettingModel AutoSendingSpanSetting { get; set; }
        /// <summary>
        /// 記録開始リクエスト受信クラス
        /// </summary>
        internal SendData.RecordStartModel RecordStart { get; set; }

       

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="ipEndPoint"></param>
        /// <param name="encoding"></param>
        public DeviceDataModel(IPAddress ipEndPoint, Encoding encoding)
        {
            // Set once here; the private setter keeps the peer address fixed for the life of this
            // instance.
            IPEndPoint = ipEndPoint;
            // A new model starts with Flg at FLG_RECIEVE, value 2.
            Flg = FLG_RECIEVE;

            //下のほうの受信用データモデルを初期化
            RecieveCurrentData = new CurrentDataModel();
            RecieveRecordData = new RecordDataModel();
            // Only the settings and name-edit models receive the encoding; the other models are
            // built without it.
            RecieveSettingOrgValueData = new SettingValueDataModel(encoding);
            RecieveAlertData = new AlertDataModel();
            RecordStop = new SendData.RecordStopModel();
            TimeInfoSetting = new SendData.TimeInfoSettingModel();
            NameEdit = new SendData.NameEditModel(encoding);
            AlertSetting = new SendData.AlertSettingModel();
            AutoSendingSpanSetting = new SendData.AutoSendingSpanSettingModel();
            ViewChange = new SendData.ViewUnitChangeModel();
            RecordStart = new SendData.RecordStartModel();
        }



        /// <summary>
        /// 送信データ作る
        /// </summary>
        /// <returns></returns>
        public List<byte> CreateResponse()
        {
            // The builder also sets commandCount and clears the Enable flags it consumed, so it
            // must run before commandCount is read below.
            var sendBytes = createCommandListInTurn();
            // Zero means no request was enabled, so the reply is an empty list with no header or
            // checksum.
            if (commandCount == 0)
            {
                return new List<byte>();
            }

            int checkSum = 0;
            // Checksum is the plain int sum of the payload bytes only; the two header bytes added
            // later are not included.
            sendBytes.ForEach(item => { checkSum += item; });

            // Only the low 16 bits are kept, low byte first: a payload summing to 300 (0x12C)
            // appends 44 then 1.
            sendBytes.Add(Convert.ToByte((checkSum & 0xFF)));
            sendBytes.Add(Convert.ToByte((checkSum>>8) & 0xFF));

            // Frame layout is commandCount, a 0 byte, the payload, then the two checksum bytes;
            // for one counted command whose payload sums to 300 that is 1, 0, payload, 44, 1.
            var result = new List<byte>() { commandCount, 0 };
            result.AddRange(sendBytes);
            return result;

        }

        /// <summary>
        /// リクエストフラグを0クリアする。
        /// </summary>
        public void InitEnableFlg()
        {
            // Only the Enable flags are reset; the values held in each request model stay as they
            // were.
            RecordStop.Enable = false;
            TimeInfoSetting.Enable = false;
            NameEdit.Enable = false;
            AlertSetting.Enable = false;
            AutoSendingSpanSetting.Enable = false;
            ViewChange.Enable = false;
            RecordStart.Enable = false;
        }
        /// <summary>
        /// 変更リクエストがあるかどうか
        /// </summary>
        /// <returns></returns>
        public bool HasChangeRequest()
        {
            // True while any of the seven request models is enabled; each CreateResponse call
            // clears at least one enabled flag, so this turns false after enough calls.
            return RecordStop.Enable || TimeInfoSetting.Enable || NameEdit.Enable || AlertSetting.Enable || AutoSendingSpanSetting.Enable || ViewChange.Enable || RecordStart.Enable;
        }

        /// <summary>
        /// データ送信のための初期のコマンドリストを返す
        /// </summary>
        /// <returns></returns>
        private List<byte> createCommandList()
        {
            var byteList = new List<byte>();
            // Resets the count so the first pass below can tally the enabled requests before any
            // bytes are appended.
            commandCount = 0;

            if (RecordStart.Enable || RecordStop.Enable)
            {
                commandCount++;
            }

            if (TimeInfoSetting.Enable)
            {
                commandCount++;
            }

            if (NameEdit.Enable)
            {
                commandCount++;
            }

            if (AlertSetting.Enable)
            {
                commandCount++;
            }

            if (AutoSendingSpanSetting.Enable)
            {
                commandCount++;
            }

            if (ViewChange.Enable)
            {
                commandCount++;
            }

            if (RecordStart.Enable)
            {
                commandCount++;
            }

            /***************************/

            if (RecordStart.Enable || RecordStop.Enable)
            {
                var lists = RecordStop.GetCommandPartsList();
                // Both record start and record stop send RecordStop's command parts here; each int
                // goes through Convert.ToByte, which throws OverflowException for values outside 0
                // to 255.
                lists.ForEach(data => byteList.Add(Convert.ToByte(data)));
            }

            if (TimeInfoSetting.Enable)
            {
                // With more than one command counted, only the data part of the time setting is
                // appended; alone, it sends its full command parts.
                if (commandCount > 1)
                {
                    var lists2 = TimeInfoSetting.GetDataPartsList();
                    lists2.ForEach(data => byteList.Add(data));
                }

                else
                {
                    var lists2 = TimeInfoSetting.GetCommandPartsList();
                    lists2.ForEach(data => byteList.Add(Convert.ToByte(data)));
                }
            }

            if (NameEdit.Enable)
            {
                var lists3 = NameEdit.GetCommandPartsList();
                lists3.ForEach(data => byteList.Add(Convert.ToByte(data)));
            }

            if (AlertSetting.Enable)
            {
                var lists4 = AlertSetting.GetCommandPartsList();
                lists4.ForEach(data => byteList.Add(Convert.ToByte(data)));
            }

            if (AutoSendingSpanSetting.Enable)
            {
                var lists5 = AutoSendingSpanSetting.GetCommandPartsList();
                lists5.ForEach(data => byteList.Add(Convert.ToByte(data)));
            }

            if (ViewChange.Enable)
            {
                var lists6 = ViewChange.GetCommandPartsList();
                lists6.ForEach(data => byteList.Add(Convert.ToByte(data)));
            }

            if (RecordStart.Enable)
            {
                // Same choice as for TimeInfoSetting: the data part only when other commands share
                // the payload, the full command parts otherwise.
                if (commandCount > 1)
                {
                    var lists7 = RecordStart.GetDataPartsList();
                    lists7.ForEach(data => byteList.Add(data));
                }
                else
                {
                    var lists7 = RecordStart.GetCommandPartsList();
                    lists7.ForEach(data => byteList.Add(Convert.ToByte(data)));
                }
            }

            return byteList;
        }

        /// <summary>
        /// ひとつずつデータ送信のための初期のコマンドリストを返す(通常)
        /// </summary>
        /// <returns></returns>
        private List<byte> createCommandListInTurn()
        {
            var byteList = new List<byte>();
            // Reset because only the branch taken below increments it.
            commandCount = 0;
            //記録系はリレー扱いにするとデータ部が帰ってこないため、
            //私が動作確認したデータにならった手順で送信

            if (RecordStart.Enable || RecordStop.Enable)
            {
                // Either record request sends RecordStop's command parts followed by RecordStart's
                // data part, so this single frame reports two commands.
                var lists1 = RecordStop.GetCommandPartsList();
                lists1.ForEach(data => byteList.Add(Convert.ToByte(data)));
                var dataList1 = RecordStart.GetDataPartsList();
                dataList1.ForEach(data => byteList.Add(data));

                // Both flags are cleared together, so a start and a stop pending at once are
                // served by this one frame.
                RecordStop.Enable = false;
                RecordStart.Enable = false;

                commandCount++;
                commandCount++;
            }

            else if (TimeInfoSetting.Enable)
            {
                // The else-if chain serves just one request per call, checked in the order time
                // setting, name edit, alert setting, send span, view change.
                var lists2 = TimeInfoSetting.GetCommandPartsList();
                lists2.ForEach(data => byteList.Add(Convert.ToByte(data)));

                // Clearing the flag after its bytes are built lets the next call move on to the
                // next pending request.
                TimeInfoSetting.Enable = false;
                commandCount++;
            }

            else if (NameEdit.Enable)
            {
                var lists3 = NameEdit.GetCommandPartsList();
                lists3.ForEach(data => byteList.Add(Convert.ToByte(data)));

                NameEdit.Enable = false;
                commandCount++;
            }

            else if (AlertSetting.Enable)
            {
                var lists4 = AlertSetting.GetCommandPartsList();
                lists4.ForEach(data => byteList.Add(Convert.ToByte(data)));

                AlertSetting.Enable = false;
                commandCount++;
            }

            else if (AutoSendingSpanSetting.Enable)
            {
                var lists5 = AutoSendingSpanSetting.GetCommandPartsList();
                lists5.ForEach(data => byteList.Add(Convert.ToByte(data)));

                AutoSendingSpanSetting.Enable = false;
                commandCount++;
            }

            else if (ViewChange.Enable)
            {
                var lists6 = ViewChange.GetCommandPartsList();
                lists6.ForEach(data => byteList.Add(Convert.ToByte(data)));

                ViewChange.Enable = false;
                commandCount++;
            }


            // Empty, with commandCount 0, when no flag was set.
            return byteList;
        }
    }
}
