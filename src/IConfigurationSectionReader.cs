namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 表示配置节段读取器。
    /// </summary>
    public interface IConfigurationSectionReader
    {
        /// <summary>
        /// 读取配置节段。
        /// </summary>
        /// <returns> 表示属性列表节段的XML数据。 </returns>
        string Read();
    }
}
