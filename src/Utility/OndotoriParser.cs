/*
 * Converts the data exchanged with the device. It builds byte replies for a time-stamp request and
 * for an unrecognized command, and deserializes XML bodies into the receive models with
 * XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using CaoProv.FenteVia.TR7nw.Models.RecieveData;

namespace CaoProv.FenteVia.TR7nw.Utility
{
    /// <summary>
    /// 装置との送受信データの変換
    /// </summary>
    public static class OndotoriParser
    {
        /// <summary>
        /// 時刻同期応答のデータ (現在時刻のUNIX時間 UTC、4バイト リトルエンディアン)
        /// </summary>
        public static List<byte> BuidTimeStampResponse()
        {
            // The cast drops the fractional seconds, so 86400.9 seconds after the epoch gives
            // 86400.
            uint unixTime = (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            // BitConverter uses the host's byte order, which is little-endian on x86/x64. For
            // example, 86400 (0x00015180) gives the bytes 80 51 01 00.
            return new List<byte>(BitConverter.GetBytes(unixTime));
        }

        /// <summary>
        /// 解釈できないコマンドへの応答データ (データなし)
        /// </summary>
        public static List<byte> BuildErrorResponse()
        {
            return new List<byte>();
        }

        /// <summary>
        /// 送信データXMLの解析 (ch に current があれば現在値、なければ記録データ)
        /// </summary>
        public static object ParseRecordData(StreamReader reader)
        {
            string xml = reader.ReadToEnd();
            // The whole body is read into a string first, so that it can be tested for "<current>"
            // and then deserialized. The test is a plain substring match, so a tag with attributes
            // such as "<current x=...>" does not match.
            Type type = xml.Contains("<current>") ? typeof(CurrentDataModel) : typeof(RecordDataModel);
            return new XmlSerializer(type).Deserialize(new StringReader(xml));
        }

        /// <summary>
        /// XMLをデータモデルへ変換
        /// </summary>
        public static T ParseDataXml<T>(StreamReader reader)
        {
            // Malformed XML, or XML whose root does not match T, makes Deserialize throw
            // InvalidOperationException.
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
