// the slots of a party deck (Item_Party_Deck.In_Regist): three battle balls and the friend's
public static class Slot_Index
{
    public const int Char_Battle_One = 0;
    public const int Char_Battle_Two = 1;
    public const int Char_Battle_Three = 2;
    public const int Char_Battle_Support = 3;
}
