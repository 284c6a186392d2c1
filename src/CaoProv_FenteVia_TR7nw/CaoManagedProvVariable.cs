using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using ORiN2.ManagedCaoProvBase;

namespace CaoProv.FenteVia.TR7nw
{
    /// <summary>
    /// 変数テンプレートクラス継承クラス
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class CaoManagedProvVariable : CaoManagedProvVariableBase
    {
        private string _name;
        private CaoManagedProvBase _parent;

        /// <summary>
        /// 親の種別で定義された変数だけを受け付ける
        /// </summary>
        /// <param name="bstrName">変数名</param>
        /// <param name="bstrOption">オプション</param>
        /// <param name="parent">親オブジェクト</param>
        protected override void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
            ParentObjectType type = (parent is CaoManagedProvController) ? ParentObjectType.Controller
                : (parent is CaoManagedProvExtension) ? ParentObjectType.Extension
                : (parent is CaoManagedProvRobot) ? ParentObjectType.Robot
                : (parent is CaoManagedProvTask) ? ParentObjectType.Task
                : ParentObjectType.File;
            if (!CaoManagedProvController.systemVariableMap.ContainsKey(new SystemVariableInfo(type, bstrName)))
            {
                throw new ArgumentException("The variable is not supported: " + bstrName);
            }
            _name = bstrName.ToUpper();
            _parent = parent;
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
        /// 変数の値
        /// </summary>
        public override object Value
        {
            get
            {
                var controller = (CaoManagedProvController)_parent;
                if (_name == SystemVariableConst.CLIENT_IP)
                {
                    return controller.ClientIPAdressArray;
                }
                return controller.DenyEndPointsArray;
            }
            set
            {
                if (_name != SystemVariableConst.DENY_IP)
                {
                    throw new NotImplementedException("The method or operation is not implemented.");
                }
                /// 文字列または文字列の配列
                ((CaoManagedProvController)_parent).DenyEndPointsArray = (value is string)
                    ? new string[] { (string)value }
                    : ((IEnumerable)value).Cast<object>().Select(Convert.ToString).ToArray();
            }
        }
    }
}
