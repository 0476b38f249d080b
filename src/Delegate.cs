namespace bbtPublic
{
    /// <summary>
    /// 代理：异步上传资源
    /// </summary>
    /// <param name="Data_ID">资源id</param>
    /// <param name="Data_Name">资源名称</param>
    /// <param name="Data_Type">资源类型</param>
    /// <param name="Data_Size">资源大小</param>
    /// <param name="Ext_Name">后缀名称</param>
    /// <param name="IsNorm">是否全新</param>
    /// <param name="Opperat_Code">情感编码</param>
    /// <param name="resSource">资源来源</param>
    public delegate void Delegate_Resources_Action(string Data_ID, string Data_Name, string Data_Type, string Data_Size, string Ext_Name, string IsNorm
        ,string Opperat_Code,string resSource, string functionCode);
    /// <summary>
    /// 代理：异步上传分享
    /// </summary>
    /// <param name="Data_ID">分享的资源id</param>
    /// <param name="Data_Name">分享的资源的文件名</param>
    /// <param name="Data_Type">分享的资源文件类型</param>
    /// <param name="Data_Size">文件大小</param>
    /// <param name="Ext_Name">后缀</param>
    /// <param name="IsNorm">是否全新</param>
    /// <param name="Opperat_Code">情感编码</param>
    /// <param name="Destination_ID">分享目标的编号</param>
    /// <param name="Destination_Name">分享目标学科名称</param>
    /// <param name="resSource">资源来源</param>
    public delegate void Delegate_Share_Action(string Data_ID, string Data_Name, string Data_Type, string Data_Size, string Ext_Name, string IsNorm
        , string Opperat_Code, string Destination_ID, string Destination_Name, string resSource, string functionCode);
    /// <summary>
    /// 代理：异步上传视频
    /// </summary>
    /// <param name="Data_ID">资源id</param>
    /// <param name="Data_Name">资源名称</param>
    /// <param name="Data_Type">资源类型</param>
    /// <param name="IsNorm">是否全新</param>
    /// <param name="Opperat_Code">情感编码</param>
    /// <param name="strLongTime">视频时长</param>
    /// <param name="resSource">资源来源</param>
    public delegate void Delegate_Video_Action(string Data_ID, string Data_Name, string Data_Type, string IsNorm
        , string Opperat_Code, string strLongTime, string resSource, string beginTime, string endTime, string functionCode);
    /// <summary>
    /// 代理：功能统计
    /// </summary>
    public delegate void Delegate_Function_Action(string Data_ID, string Data_Name, string IsNorm);


    /// <summary>
    /// Each delegate's parameter list must match the methods bound to it, because BeginInvoke
    /// passes the arguments by position, as StartRssTask does when it calls
    /// FunctionStatistic.Function_Action through Delegate_Function_Action.
    /// </summary>
    public delegate void AsyncFuncDelegate(string strType, string strName);
}
