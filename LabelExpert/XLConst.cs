namespace LabelExpert
{
    /// <summary>
    /// Shared process-wide settings. The fields are static and not readonly, so any code can change
    /// them at run time.
    /// </summary>
    class XLConst
    {
        /// <summary>
        /// 段分隔符
        /// </summary>
        public static char [] SEPARATOR_OF_SEGMENT = { (char)0x01 };
        /// <summary>
        /// 记录分割符
        /// </summary>
        public static char[] SEPARATOR_OF_RECORD = { (char)0x02 };
        /// <summary>
        /// 字段分隔符
        /// </summary>
        public static char[] SEPARATOR_OF_FIELD = { (char)0x03 };
        /// <summary>
        /// 列表分隔符
        /// </summary>
        public static char[] SEPARATOR_OF_LIST = { '@' };
        /// <summary>
        /// 列表项分割符
        /// </summary>
        public static char[] SEPARATOR_OF_LIST_ITEM = { ':' };
        /// <summary>
        /// 分割符
        /// </summary>
        public static char[] SEPARATOR_OF_SPLIT = { ',' };
        /// <summary>
        /// 成功解析指令集
        /// </summary>
        public static string RETURN_OK = "ok";
        /// <summary>
        /// 解析指令集失败
        /// </summary>
        public static string RETURN_ERROR = "error";
        /// <summary>
        /// 系统的配置文件
        /// </summary>
        public static string CONFIG_FILE = "config.ini";
        /// <summary>
        /// 系统中使用的ＷＥＢ服务器地址
        /// </summary>
        public static string WEB_SERVER_ADDRESS = "";
        /// <summary>
        /// xw系统的工程名称
        /// </summary>
        public static string PROJECT_NAME = "label";
        /// <summary>
        /// 系统池名称
        /// </summary>
        public static string SYSTEM_POOL_NAME = "system";
        /// <summary>
        /// 业务池名称
        /// </summary>
        public static string BUSINESS_POOL_NAME = "label";
        /// <summary>
        /// 通讯工作码
        /// </summary>
        public static string WORKING_KEY = "";
        /// <summary>
        /// 登录用户
        /// </summary>
        public static string LOGIN_USER_NAME = "";
        /// <summary>
        /// 登录密码
        /// </summary>
        public static string LOGIN_USER_PASSWORD = "";
        /// <summary>
        /// 系统最大请求超时时间
        /// </summary>
        public static int MAX_TIMEOUT_MS = 5*1000;
        public static string APP_DISPLAY = "xPas标识管理软件";
    }
}
