namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 指示窗口布局类型。
    /// </summary>
    public enum WindowType
    {
        /// <summary>
        /// 停靠窗口。
        /// </summary>
        Docked = 0,

        /// <summary>
        /// 文档窗口，支持多文档。
        /// </summary>
        Document = 1,

        /// <summary>
        /// 浮动窗口。
        /// </summary>
        Floating = 2,
    }
}
