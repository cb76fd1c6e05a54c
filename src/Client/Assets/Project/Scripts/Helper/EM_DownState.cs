
//下载状态 ResHelper.DownFinsh_CallBack的参数
public enum EM_DownState
{
    DownFaile = 0,
    DownSuccess = 1,
}
