
/*
 * Abort is 0, so a default DownLoadType value reads as abort.
 */
namespace NetManager
{
    //下载结果 ResHelper.DownFinsh_CallBack的参数
    public enum DownLoadType
    {
        abort = 0,
        downOk = 1,
    }
}
