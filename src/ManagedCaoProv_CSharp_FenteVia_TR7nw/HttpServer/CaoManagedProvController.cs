/*
 * Exposes a COM-visible controller that, on connect, reads a required destination URI and optional
 * encoding and on-message settings from the option string, then creates and starts an HttpServer
 * owned by this instance, passing itself to that server. After connect, the START, STOP and
 * RESTART execute commands drive that same server. Properties and methods read the server's client
 * and deny address lists, look up per-address device data, or hand it new client addresses. Two
 * static dictionaries, filled once by the first constructed instance, list the variable names
 * known for each parent object type, and the controller reports only the Controller-level ones.
 * Disconnect stops the server and drops it, so a later connect builds a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Net;
using ORiN2.CAO.Provider;
using ORiN2.ManagedCaoProvBase;
using ORiN2.CAO;
using CaoProv.FenteVia.TR7nw.Utility;

namespace CaoProv.FenteVia.TR7nw
{
	/// <summary>
	/// マネージドコントローラ
	/// </summary>
	[System.Runtime.InteropServices.Guid("5f2f0e6e-a2f7-417d-b651-656c0691d0c3")]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ProgId("CaoProv.FenteVia.TR7nw")]
    [System.Runtime.InteropServices.ComSourceInterfaces(typeof(CAOPROVLib._ICaoProvControllerEvents))]
	[Serializable]
    public class CaoManagedProvController : CaoManagedProvControllerBase
	{
        /// <summary>
        /// Shared by every controller instance in the process. Each entry maps an info to itself,
        /// so a lookup with a newly built info whose name differs only in letter case finds the
        /// registered object.
        /// </summary>
        public static Dictionary<SystemVariableInfo, SystemVariableInfo> systemVariableMap;
        /// <summary>
        /// Keyed the same way as systemVariableMap, but InitializeUserVariableMap adds nothing, so
        /// this map is created empty.
        /// </summary>
        public static Dictionary<UserVariableInfo, UserVariableInfo> userVariableMap;

		/// <summary>
		/// Created in FinalConnect and set back to null in FinalDisconnect. The properties,
		/// GetDeviceDataModel, NoticeClientIP and the Exec methods all dereference it, so they need
		/// a connected controller.
		/// </summary>
		private HttpServer _httpServer;
        /// <summary>
        /// Keys that FinalConnect looks up in the connect option string. The destination URI is
        /// required; the encoding type and the on-message flag are optional.
        /// </summary>
        readonly private string DEST_URI = "DEST_URI";
        readonly private string DEST_ENCODING_TYPE = "TYPE";
        readonly private string ON_MESSAGE_FLG = "ON_MESSAGE";

        /// <summary>
        /// 初期化
        /// </summary>
        public CaoManagedProvController()
            : base()
        {
            // The maps are static, so only the first instance creates and fills them. Later
            // instances see a non-null map and skip initialization.
            if (systemVariableMap == null)
            {
                systemVariableMap = new Dictionary<SystemVariableInfo, SystemVariableInfo>();
                InitializeSystemVariableMap();
            }

            if (userVariableMap == null)
            {
                userVariableMap = new Dictionary<UserVariableInfo, UserVariableInfo>();
                InitializeUserVariableMap();
            }
        }

        private void AddSystemVariable(ParentObjectType type, string name)
        {
            SystemVariableInfo info = new SystemVariableInfo(type, name);
            // Uses indexer assignment rather than Add, so registering the same parent and name
            // twice, in any letter case, replaces the entry instead of throwing. For example,
            // adding "@client_ip" after "@CLIENT_IP" under Controller leaves the count unchanged.
            systemVariableMap[info] = info;
        }

        private void InitializeSystemVariableMap()
        {
            // These two Controller entries are the only names get_VariableNames returns. Every
            // name registered below is under Extension.
            AddSystemVariable(ParentObjectType.Controller, "@CLIENT_IP");
            AddSystemVariable(ParentObjectType.Controller, "@DENY_IP");

            AddSystemVariable(ParentObjectType.Extension, "@FLG_VALUE");
            AddSystemVariable(ParentObjectType.Extension, "@SET_TIME_DIFF");
            AddSystemVariable(ParentObjectType.Extension, "@SET_SUMMER_TIME_FLG");
            AddSystemVariable(ParentObjectType.Extension, "@SET_SUMMER_TIME_DIFF");
            AddSystemVariable(ParentObjectType.Extension, "@SET_DEVICE_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@SET_GROUP_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH1_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH2_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@SET_VIEW_UNIT");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH1_LOW_ENABLE");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH1_HIGHT_ENABLE");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH2_LOW_ENABLE");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH2_HIGHT_ENABLE");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH1_SENSOR_ENABLE");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH2_SENSOR_ENABLE");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH1_UPPER_LIMIT_VALUE");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH1_LOW_VALUE");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH1_JUDGE_TIME");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH2_UPPER_LIMIT_VALUE");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH2_LOW_VALUE");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH2_JUDGE_TIME");
            AddSystemVariable(ParentObjectType.Extension, "@SET_SEND_SPAN");
            AddSystemVariable(ParentObjectType.Extension, "@SET_RECORD_SPAN");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH1_ATTRIBUTE");
            AddSystemVariable(ParentObjectType.Extension, "@SET_CH2_ATTRIBUTE");
            AddSystemVariable(ParentObjectType.Extension, "@SET_RECORD_MODE");
            AddSystemVariable(ParentObjectType.Extension, "@GET_TIME_DIFF");
            AddSystemVariable(ParentObjectType.Extension, "@GET_SUMMER_TIME_FLG");
            AddSystemVariable(ParentObjectType.Extension, "@GET_SUMMER_TIME_DIFF");
            AddSystemVariable(ParentObjectType.Extension, "@GET_DEVICE_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@GET_GROUP_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH1_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH2_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH1_LOW_ENABLE");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH1_HIGHT_ENABLE");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH2_LOW_ENABLE");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH2_HIGHT_ENABLE");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH1_SENSOR_ENABLE");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH2_SENSOR_ENABLE");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH1_UPPER_LIMIT_VALUE");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH1_LOW_VALUE");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH1_JUDGE_TIME");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH2_UPPER_LIMIT_VALUE");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH2_LOW_VALUE");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH2_JUDGE_TIME");
            AddSystemVariable(ParentObjectType.Extension, "@GET_SEND_SPAN");
            AddSystemVariable(ParentObjectType.Extension, "@GET_RECORD_SPAN");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH1_ATTRIBUTE");
            AddSystemVariable(ParentObjectType.Extension, "@GET_CH2_ATTRIBUTE");
            AddSystemVariable(ParentObjectType.Extension, "@GET_RECORD_MODE");
            AddSystemVariable(ParentObjectType.Extension, "@SERIAL_NO");
            AddSystemVariable(ParentObjectType.Extension, "@DEVICE_VER");
            AddSystemVariable(ParentObjectType.Extension, "@DEVICE_POWER");
            AddSystemVariable(ParentObjectType.Extension, "@RECORD_STATUS");
            AddSystemVariable(ParentObjectType.Extension, "@CH1_SLOPE");
            AddSystemVariable(ParentObjectType.Extension, "@CH1_SEGMENT");
            AddSystemVariable(ParentObjectType.Extension, "@CH2_SLOPE");
            AddSystemVariable(ParentObjectType.Extension, "@CH2_SEGMENT");
            AddSystemVariable(ParentObjectType.Extension, "@RECORD_START_STATUS");
            AddSystemVariable(ParentObjectType.Extension, "@AUTO_SEND_PRESENCE");
            AddSystemVariable(ParentObjectType.Extension, "@REGISTER_CODE");
            AddSystemVariable(ParentObjectType.Extension, "@BACKUP_STATUS");
            AddSystemVariable(ParentObjectType.Extension, "@MAC_ADDRESS");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_SERIAL");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_MODEL");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_TIME_DIFF");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_STD_BIAS");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_DST_BIAS");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_TIME_ZONE");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_GROUP_NUM");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_GROUP_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_REMORT_SERIAL");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_REMORT_MODEL");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_REMORT_NUM");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_REMORT_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_REMORT_RSSI");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH1_NUM");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH1_SCALE_EXPR");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH1_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH1_UNIX_TIME");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH1_TIME_STR");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH1_VALUE");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH1_UNIT");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH1_BATT");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH2_NUM");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH2_SCALE_EXPR");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH2_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH2_UNIX_TIME");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH2_TIME_STR");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH2_VALUE");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH2_UNIT");
            AddSystemVariable(ParentObjectType.Extension, "@CURRENT_DATA_CH2_BATT");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CREATED_TIME");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_TIME_DIFF");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_STD_BIAS");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_DST_BIAS");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_DEVICE_SERIALNUM");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_DEVICE_MODELNUM");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_DEVICE_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH1_NUM");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH1_STATE");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH1_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH1_UNIX_TIME");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH1_ID");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH1_VALUE");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH1_UNIT");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH1_UPPER_LIMIT");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH1_LOWER_LIMIT");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH2_NUM");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH2_STATE");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH2_NAME");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH2_UNIX_TIME");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH2_ID");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH2_VALUE");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH2_UNIT");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH2_UPPER_LIMIT");
            AddSystemVariable(ParentObjectType.Extension, "@WARNING_CH2_LOWER_LIMIT");
        }

        private void AddUserVariable(ParentObjectType type, string name)
        {
            UserVariableInfo info = new UserVariableInfo(type, name);
            userVariableMap[info] = info;
        }

        /// <summary>
        /// Adds no entries, so userVariableMap stays empty after construction.
        /// </summary>
        private void InitializeUserVariableMap()
        {
        }

		/// <summary>
		/// COMサーバへの登録処理
		/// </summary>
		[System.Runtime.InteropServices.ComRegisterFunction]
        internal static void RegisterFunction(Type type)
		{
			// Registers the type as a local COM server under the same ProgID as the class's ProgId
			// attribute, with the given description text.
			CaoManagedProvControllerBase.RegasmRegisterLocalServer(type, "CaoProv.FenteVia.TR7nw", "TD TR-7wfnw CAO Provider");
		}

		/// <summary>
		/// COMサーバからの登録削除
		/// </summary>
		[System.Runtime.InteropServices.ComUnregisterFunction]
        internal static void UnregisterFunction(Type type)
		{
			// Removes the local server registration made by RegisterFunction.
			CaoManagedProvControllerBase.RegasmUnregisterLocalServer(type); 
		}

        /// <summary>
        /// クライアントIPアドレス取得
        /// </summary>
        public string[] ClientIPAdressArray
        {
            get 
            {
                // An empty array from the server is reported as null, so callers must test for
                // null rather than for length zero.
                if (_httpServer.IPAddressArray.Length <= 0) return null;
                else return _httpServer.IPAddressArray;
            }
        }

        /// <summary>
        /// 拒否IPアドレス設定・取得
        /// </summary>
        public string[] DenyEndPointsArray
        {
            get
            {
                // As with ClientIPAdressArray, an empty deny list is returned as null rather than
                // as an empty array.
                if (_httpServer.DenyIPAddressArray.Length <= 0) return null;
                else return _httpServer.DenyIPAddressArray;
            }
            set
            {
                // Passes the array straight to the server, with no null or empty check in the
                // controller.
                _httpServer.DenyIPAddressArray = value;
            }
        }

        /// <summary>
        /// 送信データ取得
        /// </summary>
        public CaoProv.FenteVia.TR7nw.Models.RecieveData.DeviceDataModel GetDeviceDataModel(IPAddress address)
        {
            CaoProv.FenteVia.TR7nw.Models.RecieveData.DeviceDataModel dataResult = null;
            // Gives null when the dictionary has no entry for the address. IPAddress compares by
            // value, so any instance holding the same address matches a stored key.
            if (_httpServer.DeviceDataDic.ContainsKey(address)) dataResult = _httpServer.DeviceDataDic[address];

            return dataResult;
        }

		/// <summary>
		/// CAOへの接続時に呼ばれるイベントメソッド
		/// </summary>
        /// <param name="bstrName">名前</param>
        /// <param name="bstrOption">引数</param>
        protected override void FinalConnect(string bstrName, string bstrOption)
        {
            // Parses the connect option string into keyed values. If DEST_URI is absent, connect
            // fails with ArgumentException before any server is created.
            ORiN2.CAO.Provider.Utility.OptionStringParser parser = new ORiN2.CAO.Provider.Utility.OptionStringParser(bstrOption);
            if (parser.ContainsKey(DEST_URI) == false)
            {
                throw new ArgumentException();
            }

            /// <see cref="EncodingType"/>
            EncodingType type = EncodingType.JP;
            int encType;
            if (parser.ContainsKey(DEST_ENCODING_TYPE))
            {
                encType = 0;
                // Text that does not parse as an integer leaves encType at 0; that lies in range
                // and selects (EncodingType)0. A number outside 0..2, such as 5, keeps the JP
                // default.
                int.TryParse(parser[DEST_ENCODING_TYPE], out encType);
                if (0 <= encType && encType <= 2) type = (EncodingType)encType;
            }

            /// 受信トリガ
            bool flgOnMessage = true;
            if (parser.ContainsKey(ON_MESSAGE_FLG))
            {
                bool bw = false;
                // bool.TryParse accepts True or False in any letter case. Any other text, or a
                // missing key, leaves the flag at true.
                if (bool.TryParse(parser[ON_MESSAGE_FLG], out bw)) flgOnMessage = bw;
            }

            try
            {
                // A new server is built on every connect and given this controller. It is then
                // started with the URI, the on-message flag and the encoding. An exception from
                // the constructor or from Start reaches the caller of connect unchanged.
                _httpServer = new HttpServer(this);
                _httpServer.Start(parser[DEST_URI], flgOnMessage, type);
            }
            catch(Exception e)
            {
                throw;
            }
        }

		/// <summary>
		/// CAOの切断時に呼ばれるイベントメソッド
		/// </summary>
        protected override void FinalDisconnect()
        {
            // Stops and drops the server, so the next FinalConnect starts from a fresh instance.
            // Calling this again while the field is null does nothing.
            if (_httpServer != null)
            {
                _httpServer.Stop();
                _httpServer = null;
            }
        }

		/// <summary>
		/// マネージド オブジェクトを解放する
		/// </summary>
        protected override void DisposeManagedObjects()
        {
        }

		/// <summary>
		/// アンマネージド オブジェクトの解放
		/// </summary>
        protected override void DisposeUnmanagedObjects()
        {
        }

		/// <summary>
		/// 属性を返す
		/// </summary>
		/// <returns>属性</returns>
        /// <remarks>
        /// 接続状態や再接続機能の有無を返す
        /// 負の値のとき、最後に発生したエラーを返す
        /// </remarks>
        public override int Attribute
        {
            // Always 0, whatever the state of the server.
            get { return 0; }
        }

		/// <summary>
		/// [直接式]ユーザ定義関数を実行する
		/// </summary>
		/// <param name="command">ユーザ定義コマンド</param>
		/// <param name="data">送信データ</param>
		/// <returns>受信データ</returns>
		/// <exception cref="System.NotImplementedException">実装していないときにスローされる。</exception>
        protected override object FinalExecute(string command, object data)
        {
            // Commands are matched case-insensitively, so "start", "Start" and "START" all reach
            // ExecStart. Any other command text falls through and throws NotImplementedException.
            if (command.Equals("START", StringComparison.InvariantCultureIgnoreCase))
            {
                /// サーバを開始
                return ExecStart(command, data);
            }
            else if (command.Equals("STOP", StringComparison.InvariantCultureIgnoreCase))
            {
                return ExecStop(command, data);
            }
            else if (command.Equals("RESTART", StringComparison.InvariantCultureIgnoreCase))
            {
                return ExecRestart(command, data);
            }
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// ヘルプを取得する
        /// </summary>
        public override string Help
        {
            // Always the empty string.
            get { return ""; }
        }

		/// <summary>
		/// プロバイダで定義されているコマンドの名前リストを返す
		/// </summary>
        /// <param name="bstrOption">引数</param>
		/// <returns>コマンドの名前の配列</returns>
		/// <exception cref="System.NotImplementedException">実装していないときにスローされる。</exception>
        public override object get_CommandNames(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

		/// <summary>
		/// プロバイダで定義されている拡張機能の名前リストを返す
		/// </summary>
        /// <param name="bstrOption">引数</param>
		/// <returns>拡張機能の名前の配列</returns>
		/// <exception cref="System.NotImplementedException">実装していないときにスローされる。</exception>
        public override object get_ExtensionNames(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

		/// <summary>
		/// プロバイダで定義されているファイルの名前リストを返す
		/// </summary>
        /// <param name="bstrOption">引数</param>
		/// <returns>ファイルの名前の配列</returns>
		/// <exception cref="System.NotImplementedException">実装していないときにスローされる。</exception>
        public override object get_FileNames(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

		/// <summary>
		/// プロバイダで定義されているロボットの名前リストを返す
		/// </summary>
        /// <param name="bstrOption">引数</param>
		/// <returns>ロボットの名前の配列</returns>
		/// <exception cref="System.NotImplementedException">実装していないときにスローされる。</exception>
        public override object get_RobotNames(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

		/// <summary>
		/// プロバイダで定義されているタスクの名前リストを返す
		/// </summary>
        /// <param name="bstrOption">引数</param>
		/// <returns>タスクの名前の配列</returns>
		/// <exception cref="System.NotImplementedException">実装していないときにスローされる。</exception>
        public override object get_TaskNames(string bstrOption)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

		/// <summary>
		/// プロバイダで定義されている変数の名前リストを返す
		/// </summary>
		/// <returns>変数の名前の配列</returns>
        public override object get_VariableNames(string bstrOption)
        {
            List<string> varNameList = new List<string>();

            // Collects the names of entries whose parent type is Controller. With the entries
            // registered in InitializeSystemVariableMap, that gives @CLIENT_IP and @DENY_IP, in
            // dictionary enumeration order.
            foreach (SystemVariableInfo info in systemVariableMap.Keys)
            {
                /// プロバイダで定義した変数
                if (info.ParentObject == ParentObjectType.Controller)
                {
                    varNameList.Add(info.Name);
                }
            }

            // Returned as a string array, which is how the list reaches COM callers as an object.
            return varNameList.ToArray();

        }

		/// <summary>
		/// コマンドのインスタンスを生成するメソッド
		/// </summary>
		/// <param name="name">コマンドの名前</param>
		/// <param name="option">オプション引数</param>
		/// <returns>生成したコマンドのインスタンス</returns>
        protected override ORiN2.ManagedCaoProvBase.CaoManagedProvCommandBase CreateCommand(string name, string option)
		{
			// Each Create method here ignores name and option and returns a new instance of the
			// matching provider class.
			return new CaoManagedProvCommand();
		}

		/// <summary>
		/// 拡張機能のインスタンスを生成するメソッド
		/// </summary>
		/// <param name="name">拡張機能の名前</param>
		/// <param name="option">オプション引数</param>
		/// <returns>生成した拡張機能のインスタンス</returns>
        protected override ORiN2.ManagedCaoProvBase.CaoManagedProvExtensionBase CreateExtension(string name, string option)
		{
			return new CaoManagedProvExtension();
		}

		/// <summary>
		/// ファイルのインスタンスを生成するメソッド
		/// </summary>
		/// <param name="name">ファイルの名前</param>
		/// <param name="option">オプション引数</param>
		/// <returns>生成したファイルのインスタンス</returns>
        protected override ORiN2.ManagedCaoProvBase.CaoManagedProvFileBase CreateFile(string name, string option)
		{
			return new CaoManagedProvFile();
		}

		/// <summary>
		/// ロボットのインスタンスを生成するメソッド
		/// </summary>
		/// <param name="name">ロボットの名前</param>
		/// <param name="option">オプション引数</param>
		/// <returns>生成したロボットのインスタンス</returns>
        protected override ORiN2.ManagedCaoProvBase.CaoManagedProvRobotBase CreateRobot(string name, string option)
		{
			return new CaoManagedProvRobot();
		}

		/// <summary>
		/// タスクのインスタンスを生成するメソッド
		/// </summary>
		/// <param name="name">タスクの名前</param>
		/// <param name="option">オプション引数</param>
		/// <returns>生成したタスクのインスタンス</returns>
        protected override ORiN2.ManagedCaoProvBase.CaoManagedProvTaskBase CreateTask(string name, string option)
		{
			return new CaoManagedProvTask();
		}

		/// <summary>
		/// 変数のインスタンスを生成するメソッド
		/// </summary>
		/// <param name="name">変数の名前</param>
		/// <param name="option">オプション引数</param>
		/// <returns>生成した変数のインスタンス</returns>
        protected override ORiN2.ManagedCaoProvBase.CaoManagedProvVariableBase CreateVariable(string name, string option)
		{
			return new CaoManagedProvVariable();
		}

        /// <summary>
        /// サーバ起動
        /// </summary>
        /// <param name="command">ユーザ定義コマンド</param>
        /// <param name="param">送信データ</param>
        /// <returns>受信データ</returns>
        private object ExecStart(string command, object param)
        {
            /// 初期化
            bool flgResult = false;
            // Returns false without touching the server when it is already listening.
            if (_httpServer.IsListening) return flgResult;

            /// 処理実行
            try
            {
                System.Array arrParam = param as System.Array;
                // The data must be an array whose element 0 is a non-empty destination URI.
                // Otherwise ArgumentException is thrown and the server is not started.
                if(arrParam == null || arrParam.Length < 1 || string.IsNullOrEmpty(arrParam.GetValue(0).ToString()))
                {
                    throw new ArgumentException();
                }
                
                /// 必須チェック
                bool flgMessage = false;
                string destUri = (arrParam != null && arrParam.Length > 0) ? arrParam.GetValue(0).ToString() : string.Empty;

                /// オプションパラメータチェック
                EncodingType type = EncodingType.JP;
                int encType;
                // Element 2, when present, selects the encoding by the same rule as the TYPE
                // option in FinalConnect. Element 1, when present and parseable, sets the
                // on-message flag, which otherwise defaults to true. For example, {uri, "false",
                // "1"} starts with the flag false and (EncodingType)1, while {uri} alone starts
                // with true and JP.
                if (arrParam != null && arrParam.Length > 2)
                {
                    encType = 0;
                    int.TryParse(arrParam.GetValue(2).ToString(), out encType);
                    if (0 <= encType && encType <= 2) type = (EncodingType)encType;
                }

                /// OnReceiveトリガ値
                bool flgOnMessage = (arrParam != null && arrParam.Length > 1 && bool.TryParse(arrParam.GetValue(1).ToString(), out flgMessage)) ? flgMessage : true;

                /// 開始
                _httpServer.Start(destUri, flgOnMessage, type);

                /// 実行結果
                flgResult = true;
            }
            catch
            {
                throw;
            }

            // True only when Start returned without throwing. A validation or Start failure
            // propagates to the caller of FinalExecute instead of producing false.
            return flgResult;
        }

        /// <summary>
        /// サーバ停止
        /// </summary>
        /// <param name="command">ユーザ定義コマンド</param>
        /// <param name="param">送信データ</param>
        /// <returns>受信データ</returns>
        private object ExecStop(string command, object param)
        {
            /// 初期化
            bool flgResult = false;
            // Without an existing listener there is nothing to stop, so the result is false.
            // Otherwise Stop runs and the result is true.
            if (_httpServer.IsExsistListener == false) return flgResult;

            /// 処理実行
            try
            {
                _httpServer.Stop();

                /// 実行結果
                flgResult = true;
            }
            catch
            {
                throw;
            }

            return flgResult;
        }

        /// <summary>
        /// サーバ再起動
        /// </summary>
        /// <param name="command">ユーザ定義コマンド</param>
        /// <param name="param">送信データ</param>
        /// <returns>受信データ</returns>
        private object ExecRestart(string command, object param)
        {
            /// 初期化
            bool flgResult = false;

            /// 処理実行
            try
            {
                // Restart runs only when a listener exists and is not listening, as after a STOP.
                // The result is false before any listener exists and while the server is running.
                if (_httpServer.IsExsistListener == false || _httpServer.IsListening == true) return flgResult;
                _httpServer.Restart();

                /// 実行結果
                flgResult = true;
            }
            catch
            {
                throw;
            }

            return flgResult;
            
        }

        /// <summary>
        /// 送信元登録
        /// </summary>
        /// <param name="clientIP">送信元IPアドレス</param>
        public void NoticeClientIP(IPAddress clientIP)
        {
            // Passes the sender's address to the server's device data dictionary.
            // GetDeviceDataModel reads that same dictionary by address.
            _httpServer.AddDeviceDataDic(clientIP);
        }
	}

}
