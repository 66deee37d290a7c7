using System;

namespace customs_bll
{
    /// <summary>
    /// 全局变量: 登录后由主程序设置的当前组织和用户
    /// </summary>
    public class GlobaVariable
    {
        /// <summary>
        /// Single shared instance; every logic class reads Orgid and Username through it.
        /// </summary>
        public static GlobaVariable Var = new GlobaVariable();

        public long Orgid;
        public string Username;
    }
}
