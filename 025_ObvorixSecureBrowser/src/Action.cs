using System;

namespace Obvorix.SecureBrowser
{
    /// <summary>
    /// (Thread为1.1环境用)委托操作方法
    /// </summary>
    public delegate void Action();
}
