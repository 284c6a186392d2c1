namespace CaoProv.FenteVia.TR7nw.Models.RecieveData
{
    /// <summary>
    /// 現在値データモデル (記録データと同じ file 形式で、ch に current を持つ)
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "file")]
    public class CurrentDataModel : RecordDataModel
    {
    }
}
