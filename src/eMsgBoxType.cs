/// <summary>
/// Lists message box types from OneButton 0 to Dev 18, with CNT equal to 19. Inserting a member
/// renumbers every later one.
/// </summary>
public enum eMsgBoxType
{
    OneButton,
    TwoButton,
    OneButtonWithImg,
    TwoButtonWithImg,
    UseSp,
    BuySp,
    UseAp,
    BuyAp,
    Input,
    Price,
    UseGem,
    BuyGem,
    ConfirmItem,
    ConfirmItem_TwoBtn,
    BattleArenaReward,
    GiftItem,
    GuildStore,
    GuildStoreConfirmItem,
    Dev,
    CNT,
}
