/// <summary>
/// Lists kingdom war area states Deactive 0, Active 1 and Occupation 2, with no count member.
/// </summary>
public enum eKingdomWarAreaStateType
{
    Deactive,
    Active,
    Occupation,
}
