
// 开关状态 (SettingDB.V_Effect 0为关)
public enum EM_SwitchManage
{
    Off = 0,
}
