/// <summary>
/// Holds shared game constants: fixed level ids that are not sequential (Level1_2 is 102 but
/// Level1_5 is 2), a mutable static tabID, a run of consecutive ids from 36 to 57 and a debug-log
/// switch.
/// </summary>
public class Define
{

    public const int Level1 = 1;
    public const int Level1_1 = 1;
    public const int Level1_2 = 102;
    public const int Level1_3 = 103;
    public const int Level1_4 = 104;
    public const int Level1_5 = 2;
    public const int Level1_6 = 106;
    public const int Level1_7 = 3;
    public const int Level2_1 = 301;
    public const int Level_Over = 13;
    public static int tabID;

    /// <summary>
    /// These ids are static fields, not const, so any code can reassign them at runtime.
    /// </summary>
    public static int JZ1 = 36;
    public static int JZ2 = 37;
    public static int JZ3 = 38;
    public static int JZ4 = 39;
    public static int JZ5 = 40;
    public static int JZ6 = 41;
    public static int JZ7 = 42;
    public static int JZ8 = 43;
    public static int JZ9 = 44;
    public static int JZ10 = 45;
    public static int JZ11 = 46;
    public static int JZ12 = 47;

    public static int JNUP1 = 48;
    public static int JNUP2 = 49;
    public static int JNUP3 = 50;
    public static int JNUP4 = 51;

    public static int JFLF1 = 52;
    public static int JFLF2 = 53;
    public static int JFLF3 = 54;

    public static int JHCARD1 = 55;
    public static int JHCARD2 = 56;
    public static int JHCARD3 = 57;

    public static int WXD = 102;//悟性点

    public static bool DEBUG_LOG = true;
}
