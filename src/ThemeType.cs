/*
 * Lists the client theme styles, numbered from zero.
 */
namespace WELNEVEL.Framework.Rawe.Core
{
    /// <summary>
    /// 指示客户端主题风格类型。
    /// </summary>
    public enum ThemeType
    {
        ExpressionDark=0,
        /// <summary>
        /// Aero takes the value one, following ExpressionDark.
        /// </summary>
        Aero,
    }
}
