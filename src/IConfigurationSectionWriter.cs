namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 表示配置节段写入器。
    /// </summary>
    public interface IConfigurationSectionWriter
    {
        /// <summary>
        /// 写入配置节段。
        /// </summary>
        /// <param name="data"> 表示属性列表节段的XML数据。 </param>
        void Write(string data);
    }
}
