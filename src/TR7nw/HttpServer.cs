/*
 * Runs an HttpListener that takes POST uploads from devices, keys each device by its remote IP
 * address and keeps per-address state in DeviceDataDic. Start sets the prefix and text encoding,
 * resets the per-client collections and arms the first asynchronous accept. Each OnRequested
 * callback handles one request while holding lockObj and then arms the next accept, so requests
 * are processed one at a time. resolveRequest reads the command from the body's first line,
 * updates the stored DeviceDataModel and builds the ResponseModel that OnRequested writes back.
 * Non-POST requests and denied addresses are closed without a reply, and results are reported
 * through the controller's FireOnMessage.
 */
namespace CaoProv.FenteVia.TR7nw
{
    using CaoProv.FenteVia.TR7nw.Models;
    using CaoProv.FenteVia.TR7nw.Models.RecieveData;
    using CaoProv.FenteVia.TR7nw.Utility;
    using ORiN2.ManagedCaoProvBase;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.IO;
    using HttpMultipartParser;

    public class HttpServer
    {

        #region "Private Fields"

        private CaoManagedProvController controller;
        /// <summary>
        /// Set by Start from fireOnMessageFlg; when false, resolveRequest sends no completion
        /// message, but failures in OnRequested are still reported.
        /// </summary>
        private bool messageThrowable;
        private HttpListener listener;
        private Encoding encoding;
        /// <summary>
        /// Holds each client address that completed resolveRequest, once per address. Start
        /// replaces it, so it is null before the first Start and emptied on every later Start.
        /// </summary>
        private List<IPAddress> ClientIPList;

        #endregion "Private Fields"

        #region "Public Fields"

        /// <summary>
        /// Created afresh by every Start, so it is null before the first Start. resolveRequest
        /// writes each handled client's model back here, which registers a client on its first
        /// request.
        /// </summary>
        public Dictionary<IPAddress, DeviceDataModel> DeviceDataDic;
        /// <summary>
        /// Unlike the client collections, this list survives Start calls; Start only creates it
        /// when it is still null.
        /// </summary>
        public List<IPAddress> DenyIPList;

        #endregion "Public Fields"

        #region "Public Proeprties"

        public bool IsExsistListener
        {
            get
            {
                return !(this.listener == null);
            }
        }

        /**
         * ListenerのIsListeningプロパティ読み取り専用ラッパー
         * 
         * プロパティ値の読み取りはスレッドセーフにしておく
         * プロパティ値の書き込みは直接listenerにアクセスするため対応しない
         */
        public bool IsListening
        {
            get
            {
                return (this.listener == null) ? false : this.listener.IsListening;
            }
        }

        /// <summary>
        /// Returns a snapshot copy taken under the lock, so callers can enumerate it while requests
        /// keep arriving; the array is empty before the first Start.
        /// </summary>
        public string[] IPAddressArray
        {
            get
            {
                List<string> retList = new List<string>();
                lock (lockObj)
                {
                    if (ClientIPList != null)
                    {
                        foreach (var ipAddress in ClientIPList)
                        {
                            retList.Add(ipAddress.ToString());
                        }
                    }
                }
                return retList.ToArray();
            }
        }

        public string[] DenyIPAddressArray
        {
            // Parses and appends each string without checking for duplicates or replacing earlier
            // entries. IPAddress.Parse throws on a malformed string, and entries parsed before it
            // stay in the list.
            set
            {
                lock (lockObj)
                {
                    if (DenyIPList == null)
                    {
                        DenyIPList = new List<IPAddress>();
                    }

                    foreach (string ipStr in value)
                    {
                        DenyIPList.Add(IPAddress.Parse(ipStr));
                    }
                }
            }
            get
            {
                List<string> retList = new List<string>();
                lock (lockObj)
                {
                    if (DenyIPList != null)
                    {
                        DenyIPList.ForEach(
                            delegate(IPAddress IP)
                            {
                                retList.Add(IP.ToString());
                            }
                        );
                    }
                }
                return retList.ToArray();
            }
        }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Unlike the DenyIPAddressArray setter, this adds the address only if it is not already
        /// present. Parse errors propagate to the caller.
        /// </summary>
        public void AddDenyIPEndPoint(string denyIP)
        {
            lock (lockObj)
            {
                if (DenyIPList == null)
                {
                    DenyIPList = new List<IPAddress>();
                }

                IPAddress endPoint = IPAddress.Parse(denyIP);
                if (!DenyIPList.Contains(endPoint))
                {
                    DenyIPList.Add(endPoint);
                }
            }
        }

        /// <summary>
        /// Dereferences DeviceDataDic, so Start must have run first. An address already present
        /// keeps its existing model.
        /// </summary>
        public void AddDeviceDataDic(IPAddress clientIP)
        {
            lock (lockObj)
            {
                if (!this.DeviceDataDic.ContainsKey(clientIP))
                {
                    this.DeviceDataDic.Add(clientIP, new DeviceDataModel(clientIP, this.encoding));
                }
            }
        }

        #endregion "Public Methods"

        #region "Constructor and Destruct"

        /**
         * スレッドセーフ
         */
        private readonly object lockObj = new object();

        public HttpServer(CaoManagedProvController controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Clears the collections and closes the listener when the object is finalized.
        /// </summary>
        ~HttpServer()
        {
            if (DeviceDataDic != null)
            {
                DeviceDataDic.Clear();
                DeviceDataDic = null;
            }
            if (DenyIPList != null)
            {
                DenyIPList.Clear();
            }

            if (listener != null)
            {
                listener.Close();
            }
        }
        #endregion

        #region "Server Control Methods"

        /**
         * サーバースタート
         * スレッドセーフ
         */
        public void Start(string prefix, bool fireOnMessageFlg = true, EncodingType encodingType = EncodingType.JP)
        {
            // Every control method and every request callback shares lockObj, so a Start cannot
            // interleave with a request being handled.
            lock (lockObj)
            {
                // 新規インスタンスの場合
                if (this.listener == null)
                {
                    this.listener = new HttpListener();
                    this.listener.Prefixes.Add(prefix);
                }
                else // 引数のprefixで上書い起動
                {
                    // 既にListeningの場合は時間短縮
                    if (this.listener.IsListening)
                    {
                        return;
                    }

                    // An empty prefix keeps the listener's existing prefixes when it is started
                    // again.
                    if (!String.IsNullOrEmpty(prefix))
                    {
                        this.listener.Prefixes.Clear();
                        this.listener.Prefixes.Add(prefix);
                    }
                }

                // Maps the setting to a fixed encoding: JP to shift_jis, EU to code page 1252, US
                // to ASCII. Any other value leaves the previous encoding in place.
                switch (encodingType)
                {
                    case EncodingType.JP:
                        this.encoding = Encoding.GetEncoding("shift_jis");
                        break;
                    case EncodingType.EU:
                        this.encoding = Encoding.GetEncoding(1252);
                        break;
                    case EncodingType.US:
                        this.encoding = Encoding.ASCII;
                        break;
                }

                // Per-client state is discarded on every Start that gets this far, while the deny
                // list is kept.
                this.ClientIPList = new List<IPAddress>();
                this.DeviceDataDic = new Dictionary<IPAddress, DeviceDataModel>();
                DenyIPList = (DenyIPList == null) ? new List<IPAddress>() : DenyIPList;
                this.messageThrowable = fireOnMessageFlg;

                try
                {
                    this.listener.Start();
                    this.listener.BeginGetContext(
                        new AsyncCallback(this.OnRequested), this.listener);
                }
                catch
                {
                    // On failure the listener is dropped so the next Start builds a new one with
                    // the given prefix; the exception still reaches the caller.
                    this.listener = null;
                    throw;
                }
            }
        }

        /**
         * サーバー一時停止
         * スレッドセーフ
         */
        public void Stop()
        {
            lock (lockObj)
            {
                try
                {
                    if (this.listener != null)
                    {
                        // HttpListener.Stop stops accepting but keeps the instance, which lets
                        // Restart resume it with the same prefixes and per-client state.
                        this.listener.Stop();
                    }
                }
                catch
                {
                    this.listener = null;
                    throw;
                }
            }
        }

        /**
         * リスタート
         * スレッドセーフ
         */
        public void Restart()
        {
            lock (lockObj)
            {
                // Only a listener that exists and is currently stopped is restarted; in every
                // other case the call does nothing.
                if (this.listener == null || this.listener.IsListening)
                {
                    return;
                }

                try
                {
                    this.listener.Start();
                    this.listener.BeginGetContext(
                        new AsyncCallback(this.OnRequested), this.listener);
                }
                catch
                {
                    this.listener = null;
                    throw;
                }
            }
        }

        #endregion

        #region "HttpListener Event Handler Methods"

        public void OnRequested(IAsyncResult result)
        {
            lock (lockObj)
            {
            // The listener comes from AsyncState, which is the instance passed to BeginGetContext.
            HttpListener listener = (HttpListener)result.AsyncState;
            // サーバー停止時コールバックは無視
            if (!listener.IsListening)
            {
                Console.WriteLine("listening finished.");
                return;
            }

            // Any exception thrown here or before the try block leaves the method without
            // re-arming BeginGetContext.
            var context = listener.EndGetContext(result);

                try
                {
                    HttpListenerRequest request = context.Request;
                    // 受信用ハンドラなので受信以外と拒否アドレスからの要求は無視
                    if (request.HttpMethod != "POST" || DenyIPList.Contains(request.RemoteEndPoint.Address))
                    {
                        // The early return skips the re-arm at the end of the method, so the
                        // accept is armed here instead.
                        context.Response.Close();
                        listener.BeginGetContext(new AsyncCallback(this.OnRequested), listener);
                        return;
                    }

                    // 文字コードの指定がある要求のみ設定の文字コードを置き換える
                    if (request.ContentType != null && request.ContentType.IndexOf("charset=", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // The request's encoding replaces the configured one for this request and
                        // for every later request, until Start sets it again.
                        this.encoding = request.ContentEncoding;
                    }
                    // When the multipart body contains files, the first file's data becomes the
                    // command source. Otherwise the reader falls back to the raw request stream.
                    MultipartFormDataParser parser = new MultipartFormDataParser(request.InputStream);

                    // 送信処理開始
                    using (HttpListenerResponse response = context.Response)
                    using (StreamReader reader =
                        new StreamReader((parser.Files != null && parser.Files.Count > 0) ? parser.Files[0].Data : request.InputStream))
                    using (Stream input = response.OutputStream)
                    {
                        int flg;
                        // The flag returned here is the client's saved flag from before the
                        // command ran, and it is copied into the response.
                        var responseModel = this.resolveRequest(request.RemoteEndPoint.Address, reader, out flg);
                        responseModel.Flg = flg;
                        // The reply is always status 200 with a UTF-8 content type, even when
                        // resolveRequest produced an error response or an empty one.
                        byte[] buffer = responseModel.CreateResponse().ToArray();

                        response.StatusCode = 200;
                        response.ContentLength64 = buffer.Length;
                        response.ContentType = "text/html; charset=UTF-8";

                        input.Write(buffer, 0, buffer.Length);
                        input.Flush();
                    }
                }
                catch (Exception e)
                {
                    // 応答前に失敗した要求の接続を閉じる
                    context.Response.Abort();
                    // Failures are reported with code -1 and the exception text. Successful
                    // commands use code 1 in resolveRequest.
                    CaoManagedProvMessage message = new CaoManagedProvMessage(-1, e.Message);
                    this.controller.FireOnMessage(message);
                }

                // 次のリクエストを再登録
                listener.BeginGetContext(new AsyncCallback(this.OnRequested), listener);
            }
        }

        #endregion

        #region "Request Reaponse Resolution"

        private ResponseModel resolveRequest(IPAddress clientIPAddress, StreamReader reader, out int outFlagValue)
        {
            ResponseModel resModel = new ResponseModel(encoding);
            // A client seen for the first time gets a fresh model, which is stored at the end of
            // this method.
            DeviceDataModel savedClientValue = new DeviceDataModel(clientIPAddress, this.encoding);
            if (DeviceDataDic.ContainsKey(clientIPAddress))
            {
                savedClientValue = this.DeviceDataDic[clientIPAddress];
            }
            outFlagValue = savedClientValue.Flg;

            // The first line is expected to hold comma-separated key=value pairs, with the command
            // number first and a serial second. For example, "A=3,B=77" gives command 3. An empty
            // line or one with fewer than two fields returns an empty response and leaves the
            // stored state untouched.
            string command = reader.ReadLine();
            if (String.IsNullOrEmpty(command))
            {
                return resModel;
            }

            string[] splitedNums = command.Split(',');
            if (splitedNums.Length < 2)
            {
                return resModel;
            }

            // Takes the text after the first '=' in each field. The serial value is parsed but not
            // used further.
            string commandCode = splitedNums[0].Split('=')[1];
            string serialCode = splitedNums[1].Split('=')[1];

            var commandNum = Convert.ToInt32(commandCode);

            // 基本は送信
            resModel.ResponseCode = commandNum;

            switch (commandNum)
            {
                case (int)CommandType.TimeStamp:
                    resModel.DataList = OndotoriParser.BuidTimeStampResponse();
                    break;
                case (int)CommandType.Settings:
                    // Stored settings are sent only while the client's flag is FLG_SEND. The flag
                    // stays FLG_SEND only if the model still reports a pending change request.
                    if (savedClientValue.Flg == savedClientValue.FLG_SEND)
                    {
                        resModel.DataList = savedClientValue.CreateResponse();
                        savedClientValue.Flg = (savedClientValue.HasChangeRequest()) ? savedClientValue.Flg : savedClientValue.FLG_DEFAULT;
                    }
                    break;
                case (int)CommandType.DataSend:
                    object recieveData = OndotoriParser.ParseRecordData(reader);
                    if (recieveData is CurrentDataModel)
                    {
                        savedClientValue.RecieveCurrentData = (CurrentDataModel)recieveData;
                    }
                    else if (recieveData is RecordDataModel)
                    {
                        savedClientValue.RecieveRecordData = (RecordDataModel)recieveData;
                    }
                    break;
                case (int)CommandType.SettingValueSend:
                    var recSetting = new SettingValueDataModel(this.encoding);
                    // Skips the first line in bytes, measured in the current encoding, plus two
                    // bytes for the line ending. CreatePropeties then reads the binary settings
                    // block from that offset.
                    int startPosition = this.encoding.GetBytes(command).Length + 2;
                    recSetting.CreatePropeties(reader.BaseStream, startPosition);
                    savedClientValue.RecieveSettingOrgValueData =
                        (recSetting != null) ? recSetting : savedClientValue.RecieveSettingOrgValueData;

                    break;
                case (int)CommandType.AlertSend:
                    AlertDataModel recAlert = OndotoriParser.ParseDataXml<AlertDataModel>(reader);
                    savedClientValue.RecieveAlertData =
                        (recAlert != null) ? recAlert : savedClientValue.RecieveAlertData;
                    break;
                // 解釈できないコマンドはすべて解釈できない旨を送信する
                case (int)CommandType.Error:
                // Error commands and unknown numbers are answered with response code 0 and the
                // error payload.
                default:
                    resModel.ResponseCode = 0;
                    resModel.DataList = OndotoriParser.BuildErrorResponse();
                    break;
            }

            // Any flag value other than FLG_SEND is normalised to FLG_DEFAULT after each command.
            if (savedClientValue.Flg != savedClientValue.FLG_SEND)
            {
                savedClientValue.Flg = savedClientValue.FLG_DEFAULT;
            }

            // 送受信データを保存
            DeviceDataDic[clientIPAddress] = savedClientValue;
            if (!ClientIPList.Contains(clientIPAddress))
            {
                ClientIPList.Add(clientIPAddress);
            }
            // A completion message with code 1 is raised only when Start was given
            // fireOnMessageFlg = true.
            if (messageThrowable)
            {
                CaoManagedProvMessage resMessage = new CaoManagedProvMessage(
                    1,
                    string.Format("IP:{0},Command:{1} finish.", clientIPAddress.ToString(), commandNum));
                this.controller.FireOnMessage(resMessage);
            }

            return resModel;
        }


        #endregion
    }
}
