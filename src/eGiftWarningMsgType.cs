/// <summary>
/// Lists warning kinds built from Item 1, Unit 3, Card 5 and Piece 10. Each combined member is the
/// sum of its parts, not a bitwise OR: for example, ItemUnit is 1 + 3 = 4, ItemUnitCardPiece is 19,
/// and CNT is 20.
/// </summary>
public enum eGiftWarningMsgType
{
    Item = 0b_00_0001,
    Unit = 0b_00_0011,
    ItemUnit = Item + Unit,
    Card = 0b_00_0101,
    ItemCard = Item + Card,
    UnitCard = Unit + Card,
    ItemUnitCard = ItemUnit + Card,
    Piece = 0b_00_1010,
    ItemPiece = Item + Piece,
    UnitPiece = Unit + Piece,
    ItemUnitPiece = ItemUnit + Piece,
    CardPiece = Card + Piece,
    ItemCardPiece = ItemCard + Piece,
    UnitCardPiece = UnitCard + Piece,
    ItemUnitCardPiece = ItemUnitCard + Piece,
    CNT,
}
