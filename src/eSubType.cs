/// <summary>
/// Lists sub types Tree 0, Fire 1, Ground 2, Metal 3 and Water 4, with no count member.
/// </summary>
public enum eSubType
{
    Tree,
    Fire,
    Ground,
    Metal,
    Water,
}
