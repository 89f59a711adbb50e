namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 提供插件属性列表管理器的接口。
    /// </summary>
    public interface IPluginPropertiesManager
    {
        /// <summary>
        /// 初始化属性列表值。
        /// </summary>
        void Load();

        /// <summary>
        /// 初始化属性列表值。
        /// </summary>
        /// <param name="reader">属性列表配置节段读取器。</param>
        void Load(IConfigurationSectionReader reader);

        /// <summary>
        /// 初始化属性列表值。
        /// </summary>
        /// <param name="fileName">属性列表配置文件名。</param>
        void Load(string fileName);

        /// <summary>
        /// 获取插件属性列表数组对象。
        /// </summary>
        IPluginProperties[] PluginProperties { get; }

        /// <summary>
        /// 保存属性列表值。
        /// </summary>
        void Save();

        /// <summary>
        /// 保存属性列表值。
        /// </summary>
        /// <param name="writer">属性列表配置节段写入器。</param>
        void Save(IConfigurationSectionWriter writer);

        /// <summary>
        /// 保存属性列表值。
        /// </summary>
        /// <param name="fileName">属性列表配置文件名。</param>
        void Save(string fileName);
    }
}
