/*
 * Stands for one device under the controller, and its name is the device's IP address.
 * Initialization parses that name, keeps the controller and reports the address to it. DeviceData
 * asks the controller for that address's model on every read, so variables always see the
 * controller's current model and never a copy kept here. Variable names come from the controller's
 * systemVariableMap entries whose parent kind is Extension. CreateVariable returns a bare
 * variable, which is then initialized with this extension as its parent.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using ORiN2.ManagedCaoProvBase;
using CaoProv.FenteVia.TR7nw.Models.RecieveData;

namespace CaoProv.FenteVia.TR7nw
{
    /// <summary>
    /// 拡張テンプレートクラス継承クラス
    /// 装置ごとにひとつ、装置のIPアドレスを名前とする
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class CaoManagedProvExtension : CaoManagedProvExtensionBase
    {
        private CaoManagedProvController _controller;
        private IPAddress _address;

        /// <summary>
        /// 初期化時に装置を送信元として登録する
        /// </summary>
        /// <param name="bstrName">装置のIPアドレス</param>
        /// <param name="bstrOption">オプション</param>
        /// <param name="parent">コントローラ</param>
        protected override void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
            _controller = (CaoManagedProvController)parent;
            // IPAddress.Parse throws FormatException for a name such as "dev1". In that case
            // NoticeClientIP is never reached and no extension is set up.
            _address = IPAddress.Parse(bstrName);
            _controller.NoticeClientIP(_address);
        }

        /// <summary>
        /// 装置から受信したデータと送信待ちの設定
        /// </summary>
        internal DeviceDataModel DeviceData
        {
            // The model is not cached here. Each access looks the address up in the controller
            // again.
            get { return _controller.GetDeviceDataModel(_address); }
        }

        /// <summary>
        /// プロバイダが扱う変数情報を取得します
        /// </summary>
        /// <param name="bstrOption">文字列</param>
        /// <returns>変数名の配列を返す</returns>
        public override object get_VariableNames(string bstrOption)
        {
            var list = new List<string>();
            // Names come out in the dictionary's enumeration order, and only Extension entries are
            // kept.
            foreach (var variableInfo in CaoManagedProvController.systemVariableMap.Keys)
            {
                if (variableInfo.ParentObject == ParentObjectType.Extension)
                {
                    list.Add(variableInfo.Name);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// unmanaged リソースの解放とロールバック
        /// </summary>
        protected override void DisposeUnmanagedObjects()
        {
        }

        /// <summary>
        /// managed リソースの解放とロールバック
        /// </summary>
        protected override void DisposeManagedObjects()
        {
        }

        /// <summary>
        /// 変数を作成する
        /// </summary>
        /// <param name="name">Extensionオブジェクトの子供(Variable)として使用する名称</param>
        /// <param name="option">文字列</param>
        /// <returns>変数オブジェクト</returns>
        protected override CaoManagedProvVariableBase CreateVariable(string name, string option)
        {
            // The name and option are ignored here. The variable checks the name itself during its
            // initialization, when it receives this extension as its parent.
            return new CaoManagedProvVariable();
        }
    }
}
