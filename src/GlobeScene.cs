/// <summary>
/// Holds scene names as public static strings so code that loads scenes can share them. The fields
/// are not const, so they can be changed at run time. LoadName starts null, and some values do not
/// match their field names, such as CardBook, OpenCg and CardCon.
/// </summary>
public class GlobeScene{
    public static string LoadName = null;
    public static string Loading = "Loading";
    public static string Load = "load";
    public static string Menu = "menu";
    public static string Game = "game";
    public static string FightRank = "fightrank";
    public static string Matrix = "matrix";
    public static string Shop = "shop";
    public static string Market = "Market";
    public static string CardShow = "CardShow";
    public static string CardConfig = "CardConfig";
    public static string Equip = "Equip";
    public static string CheckPoint = "CheckPoint";
    public static string CardFurnace = "CardFurnace";
    public static string CardBook = "CardPhoto";
    public static string OpenCg = "OpenWord";
    public static string CardCon = "CardConfig2.0";

}
