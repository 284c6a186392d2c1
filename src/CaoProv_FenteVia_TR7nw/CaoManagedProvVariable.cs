/*
 * Backs a provider variable whose name is checked at initialization against the controller's
 * systemVariableMap for the kind of its parent. For a controller parent, reading Value returns
 * either the client IP list or the deny list. For an extension parent, the name is turned into a
 * dotted path through the device's DeviceDataModel. The path comes from dataPathMap, or for
 * @GET_/@SET_ names from settingFieldMap, and readPath walks it by reflection. Writing Value
 * updates the controller's deny list, the device's Flg, or one property of a send model, whose
 * Enable flag is then set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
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
        /// <summary>
        /// The name is stored upper-cased. Every comparison and map lookup in Value uses this form.
        /// </summary>
        private string _name;
        /// <summary>
        /// The object that created this variable. Value casts it to an extension or a controller.
        /// </summary>
        private CaoManagedProvBase _parent;

        /// <summary>
        /// @SET_* / @GET_* の変数名 (接頭辞を除く) と送信モデルのフィールド
        /// @SET_* は DeviceDataModel の送信モデル、@GET_* は受信した設定値 (Recieved*) を読む
        /// </summary>
        private static readonly Dictionary<string, string> settingFieldMap = new Dictionary<string, string>
        {
            { "TIME_DIFF", "TimeInfoSetting.TimeDifference" },
            { "SUMMER_TIME_FLG", "TimeInfoSetting.SummerTimeEnable" },
            { "SUMMER_TIME_DIFF", "TimeInfoSetting.SummerTimeDifference" },
            { "DEVICE_NAME", "NameEdit.DeviceName" },
            { "GROUP_NAME", "NameEdit.GroupName" },
            { "CH1_NAME", "NameEdit.Ch1Name" },
            { "CH2_NAME", "NameEdit.Ch2Name" },
            { "VIEW_UNIT", "ViewChange.ViewUnitValue" },
            { "CH1_LOW_ENABLE", "AlertSetting.Ch1LowEnable" },
            { "CH1_HIGHT_ENABLE", "AlertSetting.Ch1HighEnable" },
            { "CH2_LOW_ENABLE", "AlertSetting.Ch2LowEnable" },
            { "CH2_HIGHT_ENABLE", "AlertSetting.Ch2HighEnable" },
            { "CH1_SENSOR_ENABLE", "AlertSetting.CH1SensorEnable" },
            { "CH2_SENSOR_ENABLE", "AlertSetting.CH2SensorEnable" },
            { "CH1_UPPER_LIMIT_VALUE", "AlertSetting.Ch1UpperLimitValue" },
            { "CH1_LOW_VALUE", "AlertSetting.Ch1lowerLimitValue" },
            { "CH1_JUDGE_TIME", "AlertSetting.Ch1JudgmentTime" },
            { "CH2_UPPER_LIMIT_VALUE", "AlertSetting.Ch2UpperLimitValue" },
            { "CH2_LOW_VALUE", "AlertSetting.Ch2lowerLimitValue" },
            { "CH2_JUDGE_TIME", "AlertSetting.Ch2JudgmentTime" },
            { "SEND_SPAN", "AutoSendingSpanSetting.SendSpan" },
            { "RECORD_SPAN", "RecordStart.RecordSpan" },
            { "CH1_ATTRIBUTE", "RecordStart.Ch1RecordAttribute" },
            { "CH2_ATTRIBUTE", "RecordStart.Ch2RecordAttribute" },
            { "RECORD_MODE", "RecordStart.RecordMode" },
        };

        /// <summary>
        /// Extension の読み取り変数と DeviceDataModel 上の位置 (配列は添字)
        /// </summary>
        private static readonly Dictionary<string, string> dataPathMap = new Dictionary<string, string>
        {
            { SystemVariableConst.FLG_VALUE, "Flg" },
            { SystemVariableConst.SERIAL_NO, "RecieveSettingOrgValueData.SerialNo" },
            { SystemVariableConst.DEVICE_VER, "RecieveSettingOrgValueData.DeviceVersion" },
            { SystemVariableConst.DEVICE_POWER, "RecieveSettingOrgValueData.DevicePower" },
            { SystemVariableConst.RECORD_STATUS, "RecieveSettingOrgValueData.RecordStatus" },
            { SystemVariableConst.CH1_SLOPE, "RecieveSettingOrgValueData.Ch1Slope" },
            { SystemVariableConst.CH1_SEGMENT, "RecieveSettingOrgValueData.Ch1Segment" },
            { SystemVariableConst.CH2_SLOPE, "RecieveSettingOrgValueData.Ch2Slope" },
            { SystemVariableConst.CH2_SEGMENT, "RecieveSettingOrgValueData.Ch2Segment" },
            { SystemVariableConst.RECORD_START_STAUS, "RecieveSettingOrgValueData.RecordStartStatus" },
            { SystemVariableConst.AUTO_SEND_PRESENCE, "RecieveSettingOrgValueData.AutoSendPresence" },
            { SystemVariableConst.REGISTER_CODE, "RecieveSettingOrgValueData.RegisterCode" },
            { SystemVariableConst.BACKUP_STATUS, "RecieveSettingOrgValueData.BackupStatus" },
            { SystemVariableConst.MAC_ADDRESS, "RecieveSettingOrgValueData.MackAddress" },
            { SystemVariableConst.CURRENT_DATA_SERIAL, "RecieveCurrentData.base.serial" },
            { SystemVariableConst.CURRENT_DATA_MODEL, "RecieveCurrentData.base.model" },
            { SystemVariableConst.CURRENT_DATA_NAME, "RecieveCurrentData.base.name" },
            { SystemVariableConst.CURRENT_DATA_TIME_DIFF, "RecieveCurrentData.base.time_diff" },
            { SystemVariableConst.CURRENT_DATA_STD_BIAS, "RecieveCurrentData.base.std_bias" },
            { SystemVariableConst.CURRENT_DATA_DST_BIAS, "RecieveCurrentData.base.dst_bias" },
            { SystemVariableConst.CURRENT_DATA_TIME_ZONE, "RecieveCurrentData.base.time_zone" },
            { SystemVariableConst.CURRENT_DATA_GROUP_NUM, "RecieveCurrentData.group.num" },
            { SystemVariableConst.CURRENT_DATA_GROUP_NAME, "RecieveCurrentData.group.name" },
            { SystemVariableConst.CURRENT_DATA_REMORT_SERIAL, "RecieveCurrentData.group.remote.serial" },
            { SystemVariableConst.CURRENT_DATA_REMORT_MODEL, "RecieveCurrentData.group.remote.model" },
            { SystemVariableConst.CURRENT_DATA_REMORT_NUM, "RecieveCurrentData.group.remote.num" },
            { SystemVariableConst.CURRENT_DATA_REMORT_NAME, "RecieveCurrentData.group.remote.name" },
            { SystemVariableConst.CURRENT_DATA_REMORT_RSSI, "RecieveCurrentData.group.remote.rssi" },
            { SystemVariableConst.CURRENT_DATA_CH1_NUM, "RecieveCurrentData.group.remote.ch.0.num" },
            { SystemVariableConst.CURRENT_DATA_CH1_SCALE_EXPR, "RecieveCurrentData.group.remote.ch.0.scale_expr" },
            { SystemVariableConst.CURRENT_DATA_CH1_NAME, "RecieveCurrentData.group.remote.ch.0.name" },
            { SystemVariableConst.CURRENT_DATA_CH1_CURRENT_UNIX_TIME, "RecieveCurrentData.group.remote.ch.0.current.unix_time" },
            { SystemVariableConst.CURRENT_DATA_CH1_CURRENT_TIME_STR, "RecieveCurrentData.group.remote.ch.0.current.time_str" },
            { SystemVariableConst.CURRENT_DATA_CH1_CURRENT_VALUE, "RecieveCurrentData.group.remote.ch.0.current.value.Value" },
            { SystemVariableConst.CURRENT_DATA_CH1_CURRENT_UNIT, "RecieveCurrentData.group.remote.ch.0.current.unit" },
            { SystemVariableConst.CURRENT_DATA_CH1_CURRENT_BATT, "RecieveCurrentData.group.remote.ch.0.current.batt" },
            { SystemVariableConst.CURRENT_DATA_CH2_NUM, "RecieveCurrentData.group.remote.ch.1.num" },
            { SystemVariableConst.CURRENT_DATA_CH2_SCALE_EXPR, "RecieveCurrentData.group.remote.ch.1.scale_expr" },
            { SystemVariableConst.CURRENT_DATA_CH2_NAME, "RecieveCurrentData.group.remote.ch.1.name" },
            { SystemVariableConst.CURRENT_DATA_CH2_CURRENT_UNIX_TIME, "RecieveCurrentData.group.remote.ch.1.current.unix_time" },
            { SystemVariableConst.CURRENT_DATA_CH2_CURRENT_TIME_STR, "RecieveCurrentData.group.remote.ch.1.current.time_str" },
            { SystemVariableConst.CURRENT_DATA_CH2_CURRENT_VALUE, "RecieveCurrentData.group.remote.ch.1.current.value.Value" },
            { SystemVariableConst.CURRENT_DATA_CH2_CURRENT_UNIT, "RecieveCurrentData.group.remote.ch.1.current.unit" },
            { SystemVariableConst.CURRENT_DATA_CH2_CURRENT_BATT, "RecieveCurrentData.group.remote.ch.1.current.batt" },
            { SystemVariableConst.WARNING_CREATED_TIME, "RecieveAlertData.prms.created_time" },
            { SystemVariableConst.WARNING_TIME_DIFF, "RecieveAlertData.prms.time_diff" },
            { SystemVariableConst.WARNING_STD_BIAS, "RecieveAlertData.prms.std_bias" },
            { SystemVariableConst.WARNING_DST_BIAS, "RecieveAlertData.prms.dst_bias" },
            { SystemVariableConst.WARNING_DEVICE_SERIALNUM, "RecieveAlertData.device.serial" },
            { SystemVariableConst.WARNING_DEVICE_MODELNUM, "RecieveAlertData.device.model" },
            { SystemVariableConst.WARNING_DEVICE_NAME, "RecieveAlertData.device.name" },
            { SystemVariableConst.WARNING_CH1_NUM, "RecieveAlertData.device.ch.0.num" },
            { SystemVariableConst.WARNING_CH1_STATE, "RecieveAlertData.device.ch.0.state" },
            { SystemVariableConst.WARNING_CH1_NAME, "RecieveAlertData.device.ch.0.name" },
            { SystemVariableConst.WARNING_CH1_UNIX_TIME, "RecieveAlertData.device.ch.0.unix_time" },
            { SystemVariableConst.WARNING_CH1_ID, "RecieveAlertData.device.ch.0.id" },
            { SystemVariableConst.WARNING_CH1_VALUE, "RecieveAlertData.device.ch.0.value" },
            { SystemVariableConst.WARNING_CH1_UNIT, "RecieveAlertData.device.ch.0.unit" },
            { SystemVariableConst.WARNING_CH1_UPPER_LIMIT, "RecieveAlertData.device.ch.0.upper_limit" },
            { SystemVariableConst.WARNING_CH1_LOWER_LIMIT, "RecieveAlertData.device.ch.0.lower_limit" },
            { SystemVariableConst.WARNING_CH2_NUM, "RecieveAlertData.device.ch.1.num" },
            { SystemVariableConst.WARNING_CH2_STATE, "RecieveAlertData.device.ch.1.state" },
            { SystemVariableConst.WARNING_CH2_NAME, "RecieveAlertData.device.ch.1.name" },
            { SystemVariableConst.WARNING_CH2_UNIX_TIME, "RecieveAlertData.device.ch.1.unix_time" },
            { SystemVariableConst.WARNING_CH2_ID, "RecieveAlertData.device.ch.1.id" },
            { SystemVariableConst.WARNING_CH2_VALUE, "RecieveAlertData.device.ch.1.value" },
            { SystemVariableConst.WARNING_CH2_UNIT, "RecieveAlertData.device.ch.1.unit" },
            { SystemVariableConst.WARNING_CH2_UPPER_LIMIT, "RecieveAlertData.device.ch.1.upper_limit" },
            { SystemVariableConst.WARNING_CH2_LOWER_LIMIT, "RecieveAlertData.device.ch.1.lower_limit" },
        };

        /// <summary>
        /// 親の種別で定義された変数だけを受け付ける
        /// </summary>
        /// <param name="bstrName">変数名</param>
        /// <param name="bstrOption">オプション</param>
        /// <param name="parent">親オブジェクト</param>
        protected override void FinalInitialize(string bstrName, string bstrOption, CaoManagedProvBase parent)
        {
            // The type tests run in order, and a parent that matches none of them is treated as
            // File. For example, a CaoManagedProvExtension parent gives Extension.
            ParentObjectType type = (parent is CaoManagedProvController) ? ParentObjectType.Controller
                : (parent is CaoManagedProvExtension) ? ParentObjectType.Extension
                : (parent is CaoManagedProvRobot) ? ParentObjectType.Robot
                : (parent is CaoManagedProvTask) ? ParentObjectType.Task
                : ParentObjectType.File;
            // The key pairs the parent kind with the name, so a name defined only for the
            // controller is rejected under an extension.
            if (!CaoManagedProvController.systemVariableMap.ContainsKey(new SystemVariableInfo(type, bstrName)))
            {
                // Throwing here means AddVariable returns no variable for an unsupported name.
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
                var extension = _parent as CaoManagedProvExtension;
                if (extension == null)
                {
                    var controller = (CaoManagedProvController)_parent;
                    // CLIENT_IP is the only controller name given special handling. Every other
                    // controller variable reads as the deny list.
                    if (_name == SystemVariableConst.CLIENT_IP)
                    {
                        return controller.ClientIPAdressArray;
                    }
                    return controller.DenyEndPointsArray;
                }

                string path;
                // A name found in dataPathMap maps straight to its path. Otherwise the 5-character
                // @GET_/@SET_ prefix is removed and the rest is looked up in settingFieldMap. For
                // example, "@GET_TIME_DIFF" becomes
                // "RecieveSettingOrgValueData.RecievedTimeInfoSetting.TimeDifference", and
                // "@SET_TIME_DIFF" becomes "TimeInfoSetting.TimeDifference". A name found in
                // neither map throws KeyNotFoundException.
                if (!dataPathMap.TryGetValue(_name, out path))
                {
                    /// @SET_* は送信待ちの値、@GET_* は装置から受信した値
                    path = (_name.StartsWith("@GET_") ? "RecieveSettingOrgValueData.Recieved" : "") + settingFieldMap[_name.Substring(5)];
                }
                // If any step of the path is null, such as data not yet received, the result is
                // null.
                object value = readPath(extension.DeviceData, path);
                /// object 型の要素は XmlSerializer が XmlNode[] (空の要素は object) で埋めるので、その文字列を返す
                XmlNode[] nodes = value as XmlNode[];
                // XmlNode[] values return their concatenated inner text. A bare object instance,
                // which comes from an empty element, returns "". Anything else, including null, is
                // returned unchanged.
                return (nodes != null) ? string.Concat(nodes.Select(node => node.InnerText))
                    : (value != null && value.GetType() == typeof(object)) ? "" : value;
            }
            set
            {
                var extension = _parent as CaoManagedProvExtension;
                // DENY_IP is checked before anything else. A string is tested before the
                // IEnumerable cast, because a string is also enumerable and would otherwise be
                // split into characters. Any other sequence is converted item by item, so
                // int[]{1,2} becomes {"1","2"}.
                if (_name == SystemVariableConst.DENY_IP)
                {
                    /// 文字列または文字列の配列
                    ((CaoManagedProvController)_parent).DenyEndPointsArray = (value is string)
                        ? new string[] { (string)value }
                        : ((IEnumerable)value).Cast<object>().Select(Convert.ToString).ToArray();
                }
                else if (_name == SystemVariableConst.FLG_VALUE)
                {
                    // Convert.ToInt32 accepts "3" or 3 alike, but a non-numeric string throws
                    // FormatException.
                    extension.DeviceData.Flg = Convert.ToInt32(value);
                }
                else if (_name.StartsWith("@SET_"))
                {
                    /// 送信モデルのフィールドの型へ変換して書き込み、送信を有効にする
                    string[] field = settingFieldMap[_name.Substring(5)].Split('.');
                    // The first path part names the send model on DeviceDataModel, for example
                    // "TimeInfoSetting".
                    var model = (Models.SendData.SendDataBase)readPath(extension.DeviceData, field[0]);
                    // The second part is the property name, for example "TimeDifference".
                    // GetProperty without flags finds public properties only.
                    PropertyInfo property = model.GetType().GetProperty(field[1]);
                    // The written value is converted to the property's type first. For example,
                    // the console's string "9" becomes 9 for an int property, and a value that
                    // cannot be converted throws.
                    property.SetValue(model, Convert.ChangeType(value, property.PropertyType), null);
                    // Enable is set only after SetValue succeeds, so a failed conversion leaves
                    // the model's Enable flag as it was.
                    model.Enable = true;
                }
                else
                {
                    // Every other name is read-only and rejected on write: CLIENT_IP, @GET_ names
                    // and every dataPathMap entry except Flg.
                    throw new NotImplementedException("The method or operation is not implemented.");
                }
            }
        }

        /// <summary>
        /// "." 区切りの位置 (プロパティ名、配列は添字) をたどって値を読む
        /// 未受信の値は null
        /// </summary>
        private static object readPath(object target, string path)
        {
            // Each dotted part is either an array index or a property name.
            foreach (string part in path.Split('.'))
            {
                // A null partway along ends the walk with null instead of throwing.
                if (target == null)
                {
                    return null;
                }
                Array array = target as Array;
                int index;
                // A part counts as an index only when the current target is an array and the part
                // parses as an int. For "ch.0.num", "ch" yields an array, "0" picks its first
                // element and "num" reads a property of that element.
                if (array != null && int.TryParse(part, out index))
                {
                    // An index past the end gives null. For example, part "1" on a one-element ch
                    // array gives null.
                    target = (index < array.Length) ? array.GetValue(index) : null;
                }
                else
                {
                    // Public and non-public instance properties both match. A part that names no
                    // property makes GetProperty return null, and the GetValue call then throws
                    // NullReferenceException.
                    target = target.GetType().GetProperty(part, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target, null);
                }
            }
            return target;
        }
    }
}
