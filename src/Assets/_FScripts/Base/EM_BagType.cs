
// 背包礼物类型 服务器getGiftList root/bag@type
public enum EM_BagType
{
    /// <summary>
    /// Numbering starts at 1, so the default value zero matches no named member; the members then
    /// run without gaps up to 14.
    /// </summary>
    Type_FbGift = 1,
    Type_FriendGift = 2,
    Type_GiftBack = 3,
    Type_GCM = 4,
    Type_LevelUp = 5,
    Type_TopUp = 6,
    Type_FbFriendRequest = 7,
    Type_SignGift = 8,
    Type_HappyWheel = 9,
    Type_Pack = 10,
    Type_Coins = 11,
    Type_Diam = 12,
    Type_Wild = 13,
    Type_Double = 14,
}
