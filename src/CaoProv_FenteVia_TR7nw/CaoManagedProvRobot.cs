/*
 * Presents the provider's robot node. Its variable names come from the controller's shared
 * systemVariableMap, keeping only keys whose ParentObject is Robot, and CreateVariable hands back
 * a new CaoManagedProvVariable. Both dispose hooks are empty, so the class holds no resources of
 * its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ORiN2.ManagedCaoProvBase;

namespace CaoProv.FenteVia.TR7nw
{
    /// <summary>
    /// ロボットテンプレートクラス継承クラス
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class CaoManagedProvRobot : CaoManagedProvRobotBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CaoManagedProvRobot()
        {
        }

        /// <summary>
        /// プロバイダが扱う変数情報を取得します
        /// </summary>
        /// <param name="bstrOption">文字列
        ///    COLLECT: Createメソッドで生成されていない変数をノード下に構成する</param>
        /// <returns>変数名の配列を返す</returns>
        public override object get_VariableNames(string bstrOption)
        {
            var list = new List<string>();
            // Reads the static map held by CaoManagedProvController, so names follow that map's
            // key order and reflect whatever entries it holds at call time.
            foreach (var variableInfo in CaoManagedProvController.systemVariableMap.Keys)
            {
                if (variableInfo.ParentObject == ParentObjectType.Robot)
                {
                    list.Add(variableInfo.Name);
                }
            }
            // Returned as a string array boxed as object; with no Robot entries the array is
            // empty, not null.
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
        /// <param name="name">Robotオブジェクトの子供(Variable)として使用する名称</param>
        /// <param name="option">文字列
        /// COLLECT:Managed制御オブジェクトのコレクション化を行う</param>
        /// <returns>変数オブジェクト</returns>
        protected override CaoManagedProvVariableBase CreateVariable(string name, string option)
        {
            // Neither name nor option is read, so every call yields a fresh variable object.
            return new CaoManagedProvVariable();
        }
    }
}
