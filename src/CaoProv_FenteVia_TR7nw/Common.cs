/*
 * Holds shared identifiers: a class of public string constants, each an "@"-prefixed variable
 * name, and enums for a received command's kind, request parameter values and an encoding region.
 * The constants form groups by prefix. The SET_ and GET_ groups mirror each other entry for entry,
 * and the CURRENT_DATA_ and WARNING_ groups each cover two channels. No two constants share a
 * value, and most values are "@" plus the identifier, but RECORD_START_STAUS and the
 * CURRENT_DATA_CHn_CURRENT_ entries differ from theirs. CommandType.Error and EncodingType.JP are
 * 0, so each is the default value of its enum.
 */
using System.Net.Sockets;
using System.Security.Cryptography;
using HttpMultipartParser;

namespace CaoProv.FenteVia.TR7nw
{
    /// <summary>
    /// システム変数名
    /// </summary>    
    public class SystemVariableConst
    {
        /// <summary>
        /// クライアントアドレス
        /// </summary>
        public const string CLIENT_IP = "@CLIENT_IP";
        /// <summary>
        /// 通信拒否するアドレス
        /// </summary>
        public const string DENY_IP = "@DENY_IP";
        /// <summary>
        /// フラグ
        /// </summary>
        public const string FLG_VALUE = "@FLG_VALUE";
        /// <summary>
        /// GMTとの時差
        /// </summary>
        public const string SET_TIME_DIFF = "@SET_TIME_DIFF";
        /// <summary>
        /// 夏時間使用フラグ
        /// </summary>
        public const string SET_SUMMER_TIME_FLG = "@SET_SUMMER_TIME_FLG";
        /// <summary>
        /// 夏時間の時差
        /// </summary>
        public const string SET_SUMMER_TIME_DIFF = "@SET_SUMMER_TIME_DIFF";
        /// <summary>
        /// 装置名
        /// </summary>
        public const string SET_DEVICE_NAME = "@SET_DEVICE_NAME";
        /// <summary>
        /// グループ名
        /// </summary>
        public const string SET_GROUP_NAME = "@SET_GROUP_NAME";
        /// <summary>
        /// CH1名
        /// </summary>
        public const string SET_CH1_NAME = "@SET_CH1_NAME";
        /// <summary>
        /// CH2名
        /// </summary>
        public const string SET_CH2_NAME = "@SET_CH2_NAME";
        /// <summary>
        /// 表示単位
        /// </summary>
        public const string SET_VIEW_UNIT = "@SET_VIEW_UNIT";
        /// <summary>
        /// Six enable entries with no doc comments: low and high for each channel, then the sensor
        /// entry for each channel. Each value is exactly "@" followed by its identifier. The GET_
        /// group repeats the same six in the same order, so an entry added here needs a GET_
        /// partner to keep the two groups mirrored.
        /// </summary>
        public const string SET_CH1_LOW_ENABLE = "@SET_CH1_LOW_ENABLE";
        /// <summary>
        /// The spelling HIGHT is part of the string value as well as the identifier, so anything
        /// matching on this string depends on it. Renaming only the identifier leaves the value
        /// unchanged.
        /// </summary>
        public const string SET_CH1_HIGHT_ENABLE = "@SET_CH1_HIGHT_ENABLE";
        /// <summary>
        /// Same pattern as the CH1 pair above, and the value differs from its CH1 partner only in
        /// the channel digit.
        /// </summary>
        public const string SET_CH2_LOW_ENABLE = "@SET_CH2_LOW_ENABLE";
        public const string SET_CH2_HIGHT_ENABLE = "@SET_CH2_HIGHT_ENABLE";
        /// <summary>
        /// The two sensor entries sit together after all four limit entries, not next to their own
        /// channel's limits.
        /// </summary>
        public const string SET_CH1_SENSOR_ENABLE = "@SET_CH1_SENSOR_ENABLE";
        /// <summary>
        /// Last of the unlabelled SET_ entries. The documented per-channel limit and judge-time
        /// entries follow.
        /// </summary>
        public const string SET_CH2_SENSOR_ENABLE = "@SET_CH2_SENSOR_ENABLE";

        /// <summary>
        /// 上限設定値
        /// </summary>
        public const string SET_CH1_UPPER_LIMIT_VALUE = "@SET_CH1_UPPER_LIMIT_VALUE";
        /// <summary>
        /// 下限設定値
        /// </summary>
        public const string SET_CH1_LOW_VALUE = "@SET_CH1_LOW_VALUE";
        /// <summary>
        /// 判定時間
        /// </summary>
        public const string SET_CH1_JUDGE_TIME = "@SET_CH1_JUDGE_TIME";
        /// <summary>
        /// 上限設定値
        /// </summary>
        public const string SET_CH2_UPPER_LIMIT_VALUE = "@SET_CH2_UPPER_LIMIT_VALUE";
        /// <summary>
        /// 下限設定値
        /// </summary>
        public const string SET_CH2_LOW_VALUE = "@SET_CH2_LOW_VALUE";
        /// <summary>
        /// 判定時間
        /// </summary>
        public const string SET_CH2_JUDGE_TIME = "@SET_CH2_JUDGE_TIME";

        /// <summary>
        /// 送信間隔
        /// </summary>
        public const string SET_SEND_SPAN = "@SET_SEND_SPAN";
        /// <summary>
        /// 記録間隔
        /// </summary>
        public const string SET_RECORD_SPAN = "@SET_RECORD_SPAN";
        /// <summary>
        /// CH1項目属性
        /// </summary>
        public const string SET_CH1_ATTRIBUTE = "@SET_CH1_ATTRIBUTE";
        /// <summary>
        /// CH2項目属性
        /// </summary>
        public const string SET_CH2_ATTRIBUTE = "@SET_CH2_ATTRIBUTE";
        /// <summary>
        /// 記録モード
        /// </summary>
        public const string SET_RECORD_MODE = "@SET_RECORD_MODE";
                

        /// <summary>
        /// GMTとの時差
        /// </summary>
        public const string GET_TIME_DIFF = "@GET_TIME_DIFF";
        /// <summary>
        /// 夏時間使用フラグ
        /// </summary>
        public const string GET_SUMMER_TIME_FLG = "@GET_SUMMER_TIME_FLG";
        /// <summary>
        /// 夏時間の時差
        /// </summary>
        public const string GET_SUMMER_TIME_DIFF = "@GET_SUMMER_TIME_DIFF";
        /// <summary>
        /// 装置名
        /// </summary>
        public const string GET_DEVICE_NAME = "@GET_DEVICE_NAME";
        /// <summary>
        /// グループ名
        /// </summary>
        public const string GET_GROUP_NAME = "@GET_GROUP_NAME";
        /// <summary>
        /// CH1名
        /// </summary>
        public const string GET_CH1_NAME = "@GET_CH1_NAME";
        /// <summary>
        /// CH2名
        /// </summary>
        public const string GET_CH2_NAME = "@GET_CH2_NAME";
        /// <summary>
        /// 表示単位
        /// </summary>
        public const string GET_VIEW_UNIT = "@GET_VIEW_UNIT";
        public const string GET_CH1_LOW_ENABLE = "@GET_CH1_LOW_ENABLE";
        /// <summary>
        /// HIGHT appears in this value too, so the read and write sides carry the same spelling.
        /// </summary>
        public const string GET_CH1_HIGHT_ENABLE = "@GET_CH1_HIGHT_ENABLE";
        public const string GET_CH2_LOW_ENABLE = "@GET_CH2_LOW_ENABLE";
        public const string GET_CH2_HIGHT_ENABLE = "@GET_CH2_HIGHT_ENABLE";
        /// <summary>
        /// The sensor entries again follow all four limit entries, keeping the order of the SET_
        /// group.
        /// </summary>
        public const string GET_CH1_SENSOR_ENABLE = "@GET_CH1_SENSOR_ENABLE";
        /// <summary>
        /// Closes the GET_ enable block. The GET_ limit, judge-time, span, attribute and
        /// record-mode entries below follow the SET_ order as well.
        /// </summary>
        public const string GET_CH2_SENSOR_ENABLE = "@GET_CH2_SENSOR_ENABLE";

        /// <summary>
        /// 上限設定値
        /// </summary>
        public const string GET_CH1_UPPER_LIMIT_VALUE = "@GET_CH1_UPPER_LIMIT_VALUE";
        /// <summary>
        /// 下限設定値
        /// </summary>
        public const string GET_CH1_LOW_VALUE = "@GET_CH1_LOW_VALUE";
        /// <summary>
        /// 判定時間
        /// </summary>
        public const string GET_CH1_JUDGE_TIME = "@GET_CH1_JUDGE_TIME";

        /// <summary>
        /// 上限設定値
        /// </summary>
        public const string GET_CH2_UPPER_LIMIT_VALUE = "@GET_CH2_UPPER_LIMIT_VALUE";
        /// <summary>
        /// 下限設定値
        /// </summary>
        public const string GET_CH2_LOW_VALUE = "@GET_CH2_LOW_VALUE";
        /// <summary>
        /// 判定時間
        /// </summary>
        public const string GET_CH2_JUDGE_TIME = "@GET_CH2_JUDGE_TIME";

        /// <summary>
        /// 送信間隔
        /// </summary>
        public const string GET_SEND_SPAN = "@GET_SEND_SPAN";
        /// <summary>
        /// 記録間隔
        /// </summary>
        public const string GET_RECORD_SPAN = "@GET_RECORD_SPAN";
        /// <summary>
        /// CH1項目属性
        /// </summary>
        public const string GET_CH1_ATTRIBUTE = "@GET_CH1_ATTRIBUTE";
        /// <summary>
        /// CH2項目属性
        /// </summary>
        public const string GET_CH2_ATTRIBUTE = "@GET_CH2_ATTRIBUTE";
        /// <summary>
        /// 記録モード
        /// </summary>
        public const string GET_RECORD_MODE = "@GET_RECORD_MODE";


        /// <summary>
        /// 装置シリアルナンバー
        /// </summary>
        public const string SERIAL_NO = "@SERIAL_NO";
        /// <summary>
        /// 送信データの書式バージョン
        /// </summary>
        public const string DEVICE_VER = "@DEVICE_VER";
        /// <summary>
        /// 装置電源投入有無
        /// </summary>
        public const string DEVICE_POWER = "@DEVICE_POWER";
        /// <summary>
        /// 記録状態
        /// </summary>
        public const string RECORD_STATUS = "@RECORD_STATUS";
        /// <summary>
        /// CH1傾き
        /// </summary>
        public const string CH1_SLOPE = "@CH1_SLOPE";
        /// <summary>
        /// CH1切片
        /// </summary>
        public const string CH1_SEGMENT = "@CH1_SEGMENT";
        /// <summary>
        /// CH2傾き
        /// </summary>
        public const string CH2_SLOPE = "@CH2_SLOPE";
        /// <summary>
        /// CH2切片
        /// </summary>
        public const string CH2_SEGMENT = "@CH2_SEGMENT";
        /// <summary>
        /// 記録開始状態フラグ
        /// </summary>
        public const string RECORD_START_STAUS = "@RECORD_START_STATUS";
        /// <summary>
        /// 自動送信有無
        /// </summary>
        public const string AUTO_SEND_PRESENCE = "@AUTO_SEND_PRESENCE";
        /// <summary>
        /// 登録コード
        /// </summary>
        public const string REGISTER_CODE = "@REGISTER_CODE";
        /// <summary>
        /// バックアップ状態
        /// </summary>
        public const string BACKUP_STATUS = "@BACKUP_STATUS";
        /// <summary>
        /// MACアドレス
        /// </summary>
        public const string MAC_ADDRESS = "@MAC_ADDRESS";

        /// <summary>
        /// 実況値データのシリアルナンバー
        /// </summary>
        public const string CURRENT_DATA_SERIAL = "@CURRENT_DATA_SERIAL";
        /// <summary>
        /// 実況値データのモデル名称
        /// </summary>
        public const string CURRENT_DATA_MODEL = "@CURRENT_DATA_MODEL";
        /// <summary>
        /// 実況データの装置名
        /// </summary>
        public const string CURRENT_DATA_NAME = "@CURRENT_DATA_NAME";
        /// <summary>
        /// Time-offset entries for a current-data record. Unlike the channel entries below, these
        /// identifiers have no inner CURRENT_ segment, and each value equals "@" plus the
        /// identifier.
        /// </summary>
        public const string CURRENT_DATA_TIME_DIFF = "@CURRENT_DATA_TIME_DIFF";
        /// <summary>
        /// STD_BIAS and DST_BIAS are separate entries from TIME_DIFF. The WARNING_ group repeats
        /// all three under its own prefix, so a warning record and a current-data record never
        /// share these names.
        /// </summary>
        public const string CURRENT_DATA_STD_BIAS = "@CURRENT_DATA_STD_BIAS";
        public const string CURRENT_DATA_DST_BIAS = "@CURRENT_DATA_DST_BIAS";
        /// <summary>
        /// TIME_ZONE has no counterpart in the WARNING_ group, which stops after the two bias
        /// entries.
        /// </summary>
        public const string CURRENT_DATA_TIME_ZONE = "@CURRENT_DATA_TIME_ZONE";
        /// <summary>
        /// 実況値データのグループID
        /// </summary>
        public const string CURRENT_DATA_GROUP_NUM = "@CURRENT_DATA_GROUP_NUM";
        /// <summary>
        /// 実況値データのグループ名称
        /// </summary>
        public const string CURRENT_DATA_GROUP_NAME = "@CURRENT_DATA_GROUP_NAME";
        /// <summary>
        /// Five REMORT entries follow: serial, model, number, name and RSSI. They follow the
        /// record-level CURRENT_DATA_SERIAL, MODEL and NAME entries with REMORT inserted. The
        /// spelling REMORT is inside each value, so any match must use it as written.
        /// </summary>
        public const string CURRENT_DATA_REMORT_SERIAL = "@CURRENT_DATA_REMORT_SERIAL";
        public const string CURRENT_DATA_REMORT_MODEL = "@CURRENT_DATA_REMORT_MODEL";
        public const string CURRENT_DATA_REMORT_NUM = "@CURRENT_DATA_REMORT_NUM";
        public const string CURRENT_DATA_REMORT_NAME = "@CURRENT_DATA_REMORT_NAME";
        /// <summary>
        /// RSSI has no record-level or per-channel counterpart anywhere in this class.
        /// </summary>
        public const string CURRENT_DATA_REMORT_RSSI = "@CURRENT_DATA_REMORT_RSSI";

        /// <summary>
        /// 実況値データのCh1のID
        /// </summary>
        public const string CURRENT_DATA_CH1_NUM = "@CURRENT_DATA_CH1_NUM";
        /// <summary>
        /// 実況値データのCh1のスケーリング式
        /// </summary>
        public const string CURRENT_DATA_CH1_SCALE_EXPR = "@CURRENT_DATA_CH1_SCALE_EXPR";
        /// <summary>
        /// 実況値データのCh1の名称
        /// </summary>
        public const string CURRENT_DATA_CH1_NAME = "@CURRENT_DATA_CH1_NAME";
        /// <summary>
        /// 実況値データのCh1のUNIX時間
        /// </summary>
        public const string CURRENT_DATA_CH1_CURRENT_UNIX_TIME = "@CURRENT_DATA_CH1_UNIX_TIME";
        /// <summary>
        /// 実況値データのCh1の文字列化した時間
        /// </summary>
        public const string CURRENT_DATA_CH1_CURRENT_TIME_STR = "@CURRENT_DATA_CH1_TIME_STR";
        /// <summary>
        /// 実況値データのCh1の観測値
        /// </summary>
        public const string CURRENT_DATA_CH1_CURRENT_VALUE = "@CURRENT_DATA_CH1_VALUE";
        /// <summary>
        /// 実況値データのCh1の単位
        /// </summary>
        public const string CURRENT_DATA_CH1_CURRENT_UNIT = "@CURRENT_DATA_CH1_UNIT";
        /// <summary>
        /// 実況値データのCh1の電池残量
        /// </summary>
        public const string CURRENT_DATA_CH1_CURRENT_BATT = "@CURRENT_DATA_CH1_BATT";

        /// <summary>
        /// 実況値データのCh2のID
        /// </summary>
        public const string CURRENT_DATA_CH2_NUM = "@CURRENT_DATA_CH2_NUM";
        /// <summary>
        /// 実況値データのCh2のスケーリング式
        /// </summary>
        public const string CURRENT_DATA_CH2_SCALE_EXPR = "@CURRENT_DATA_CH2_SCALE_EXPR";
        /// <summary>
        /// 実況値データのCh2の名称
        /// </summary>
        public const string CURRENT_DATA_CH2_NAME = "@CURRENT_DATA_CH2_NAME";
        /// <summary>
        /// 実況値データのCh2のUNIX時間
        /// </summary>
        public const string CURRENT_DATA_CH2_CURRENT_UNIX_TIME = "@CURRENT_DATA_CH2_UNIX_TIME";
        /// <summary>
        /// 実況値データのCh2の文字列化した時間
        /// </summary>
        public const string CURRENT_DATA_CH2_CURRENT_TIME_STR = "@CURRENT_DATA_CH2_TIME_STR";
        /// <summary>
        /// 実況値データのCh2の観測値
        /// </summary>
        public const string CURRENT_DATA_CH2_CURRENT_VALUE = "@CURRENT_DATA_CH2_VALUE";
        /// <summary>
        /// 実況値データのCh2の単位
        /// </summary>
        public const string CURRENT_DATA_CH2_CURRENT_UNIT = "@CURRENT_DATA_CH2_UNIT";
        /// <summary>
        /// 実況値データのCh2の電池残量
        /// </summary>
        public const string CURRENT_DATA_CH2_CURRENT_BATT = "@CURRENT_DATA_CH2_BATT";

        /// <summary>
        /// Header entries for a warning record: a creation time, the same offset trio as the
        /// CURRENT_DATA_ group, then the device serial, model and name. Here the suffixes are
        /// SERIALNUM and MODELNUM, not SERIAL and MODEL as in the CURRENT_DATA_ group.
        /// </summary>
        public const string WARNING_CREATED_TIME = "@WARNING_CREATED_TIME";
        public const string WARNING_TIME_DIFF = "@WARNING_TIME_DIFF";
        public const string WARNING_STD_BIAS = "@WARNING_STD_BIAS";
        public const string WARNING_DST_BIAS = "@WARNING_DST_BIAS";
        /// <summary>
        /// Values here again equal "@" plus the identifier, so the SERIALNUM and MODELNUM wording
        /// is part of each string.
        /// </summary>
        public const string WARNING_DEVICE_SERIALNUM = "@WARNING_DEVICE_SERIALNUM";
        public const string WARNING_DEVICE_MODELNUM = "@WARNING_DEVICE_MODELNUM";
        /// <summary>
        /// No GROUP entries exist in the warning header, unlike the current-data group with its
        /// GROUP_NUM and GROUP_NAME.
        /// </summary>
        public const string WARNING_DEVICE_NAME = "@WARNING_DEVICE_NAME";
        

        /// <summary>
        /// Per-channel warning entries, nine per channel. Unlike the CURRENT_DATA_ channel block,
        /// every value equals "@" plus the identifier. NUM and ID are separate entries. This block
        /// adds STATE, ID and two limit entries and lacks SCALE_EXPR, TIME_STR and BATT.
        /// </summary>
        public const string WARNING_CH1_NUM = "@WARNING_CH1_NUM";
        public const string WARNING_CH1_STATE = "@WARNING_CH1_STATE";
        public const string WARNING_CH1_NAME = "@WARNING_CH1_NAME";
        /// <summary>
        /// Only a UNIX time is given per channel here. There is no string-formatted time entry as
        /// in the current-data channel block.
        /// </summary>
        public const string WARNING_CH1_UNIX_TIME = "@WARNING_CH1_UNIX_TIME";
        public const string WARNING_CH1_ID = "@WARNING_CH1_ID";
        public const string WARNING_CH1_VALUE = "@WARNING_CH1_VALUE";
        public const string WARNING_CH1_UNIT = "@WARNING_CH1_UNIT";
        /// <summary>
        /// These limit names differ from the settings groups, which use UPPER_LIMIT_VALUE and
        /// LOW_VALUE, so the two sets of strings never coincide.
        /// </summary>
        public const string WARNING_CH1_UPPER_LIMIT = "@WARNING_CH1_UPPER_LIMIT";
        public const string WARNING_CH1_LOWER_LIMIT = "@WARNING_CH1_LOWER_LIMIT";


        /// <summary>
        /// The CH2 block mirrors CH1 entry for entry and in the same order, and each value differs
        /// from its CH1 partner only in the channel digit.
        /// </summary>
        public const string WARNING_CH2_NUM = "@WARNING_CH2_NUM";
        public const string WARNING_CH2_STATE = "@WARNING_CH2_STATE";
        public const string WARNING_CH2_NAME = "@WARNING_CH2_NAME";
        /// <summary>
        /// As with CH1, only the UNIX time is carried for this channel's warning.
        /// </summary>
        public const string WARNING_CH2_UNIX_TIME = "@WARNING_CH2_UNIX_TIME";
        public const string WARNING_CH2_ID = "@WARNING_CH2_ID";
        public const string WARNING_CH2_VALUE = "@WARNING_CH2_VALUE";
        public const string WARNING_CH2_UNIT = "@WARNING_CH2_UNIT";
        public const string WARNING_CH2_UPPER_LIMIT = "@WARNING_CH2_UPPER_LIMIT";
        /// <summary>
        /// Last constant in the class. The enums that follow are separate types whose members are
        /// integers, not further variable-name strings.
        /// </summary>
        public const string WARNING_CH2_LOWER_LIMIT = "@WARNING_CH2_LOWER_LIMIT";
    }

    /// <summary>
    /// 受信データの種別
    /// </summary>
    public enum CommandType
    {
        /// <summary>
        /// タイムスタンプ
        /// </summary>
        TimeStamp = 1,
        /// <summary>
        /// 設定
        /// </summary>
        Settings = 2,
        /// <summary>
        /// データ送信
        /// </summary>
        DataSend = 3,
        /// <summary>
        /// 設定値送信
        /// </summary>
        SettingValueSend = 4,
        /// <summary>
        /// アラート送信
        /// </summary>
        AlertSend = 5,
        /// <summary>
        /// エラー
        /// </summary>
        Error = 0,
    }

    /// <summary>
    /// 送信データの要求パラメータ値
    /// </summary>
    public enum ReqestParamVal
    {
        /// <summary>
        /// 予約コマンド番号
        /// </summary>
        ReserveCommandNo108 = 108,
        /// <summary>
        /// 送信データコード
        /// </summary>
        SendDataCode66 = 66,
    }

    /// <summary>
    /// 文字エンコードの地域種別
    /// </summary>
    public enum EncodingType
    {
        /// <summary>
        /// 日本
        /// </summary>
        JP = 0,
        /// <summary>
        /// 欧州
        /// </summary>
        EU = 1,
        /// <summary>
        /// 米国
        /// </summary>
        US = 2,
    }
}
