public enum eStore
{
    RandBox,
    Potion,
    Item,
    Gold,
    Gem,
    Package,
    Subscrible,
	GHero,
    GItem,
    GCard,
    GPet,
    Guild,
    Refresh,
	CNT,
}
