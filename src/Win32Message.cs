namespace bbtPublic
{
    /// <summary>
    /// Win32Message类型文件描述：自定义Win32消息数值常量
    /// </summary>
    public static class Win32Message
    {
        /// <summary>
        /// These values are below WM_USER (0x0400), so they share the range of system-defined
        /// messages; the sending and receiving windows must agree on them.
        /// </summary>
        public const int YinCang = 0x0074;//自定义的消息 隐藏
        public const int GuanBi = 0x0075;//自定义的消息 关闭
        public const int OpenBook = 0x0076;//自定义的消息 打开过期页面
        public const int XianShi = 0x0077;//自定义的消息 显示
      
    }
}
