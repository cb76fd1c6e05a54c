
// 弹窗返回值
public enum EM_AlertRetVal
{
    /// <summary>
    /// The explicit values 0, 1 and 2 keep each member's number fixed even if members are
    /// reordered.
    /// </summary>
    OK = 0,
    Cancel = 1,
    forgo = 2,
}
