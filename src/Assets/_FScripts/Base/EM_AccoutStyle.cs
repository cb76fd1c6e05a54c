
// 账号类型 存档里保存为数字
public enum EM_AccoutStyle
{
    Guest = 0,
    FaceBook = 1,
}
