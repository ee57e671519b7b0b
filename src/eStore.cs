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

    House,      // 창고 ( 뽑기 결과를 보관하는 탭, 상품 목록 없음 )
}
