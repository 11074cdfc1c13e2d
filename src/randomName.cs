/*
 * Builds a random name from two or three parts and shows it on a UILabel. The constructor fills
 * three 100-entry string arrays. GetName picks one entry from the first array, one from the second
 * and, with even odds, one from the third, then writes the joined string to the first UILabel
 * found on this object or its children. The result also stays in the Names field, which each call
 * overwrites.
 */
using UnityEngine;

public class RandomName : MonoBehaviour {
    /// <summary>
    /// The constructor fills indices 0 through 99 of each array, which matches the 0–99 range
    /// GetName draws from. Entries 86–99 of sName hold two characters each and the rest hold one.
    /// </summary>
    string[] sName = new string[100];
    string[] Name = new string[100];
    /// <summary>
    /// Same entries as Name except at index 12, so the second and third picks come from nearly the
    /// same pool and can produce the same character twice.
    /// </summary>
    string[] Name1 = new string[100];
    /// <summary>
    /// Null until the first GetName call; afterwards it holds the most recently generated name.
    /// </summary>
    string Names;
    /// <summary>
    /// Draws all random values first, then joins the table entries and pushes the result to the
    /// label in a single step.
    /// </summary>
    void GetName()
    {


        
        // With int arguments Random.Range excludes the upper bound, so n is 2 or 3 with equal
        // chance.
        int n = UnityEngine.Random.Range(2, 4);
        // Each draw lands in 0–99 inclusive, always a valid index into the 100-entry arrays; c
        // only matters when n is 3.
        int a = UnityEngine.Random.Range(0, 100);
        int b = UnityEngine.Random.Range(0, 100);
        int c = UnityEngine.Random.Range(0, 100);

        // Example: n = 3, a = 90, b = 12, c = 12 joins the two-character sName[90] with Name[12]
        // and Name1[12], giving a four-character result; with n = 2 the last part is dropped.
        if (n == 2)
        {
            Names = sName[a] + Name[b];
        }
        if (n == 3)
        {
            Names = sName[a] + Name[b] + Name1[c];
        }

      

        // GetComponentInChildren searches this GameObject and then its active children. If no
        // UILabel is found it returns null and this assignment throws NullReferenceException, so
        // the object needs a label somewhere in that hierarchy.
        gameObject.GetComponentInChildren<UILabel>().text = Names;
        

    }
    /// <summary>
    /// Unity runs the field initializers before this body, so the three arrays already exist when
    /// they are filled. The body only writes array elements and calls no Unity API, which matters
    /// because Unity can invoke MonoBehaviour constructors more than once, including during
    /// serialization.
    /// </summary>
    public RandomName()
    {
        sName[0] = "白";
        sName[1] = "百";
        sName[2] = "蔡";
        sName[3] = "曹";
        sName[4] = "陈";
        sName[5] = "戴";
        sName[6] = "窦";
        sName[7] = "邓";
        sName[8] = "狄";
        sName[9] = "杜";
        sName[10] = "段";
        sName[11] = "范";
        sName[12] = "樊";
        sName[13] = "房";
        sName[14] = "风";
        sName[15] = "符";
        sName[16] = "福";
        sName[17] = "高";
        sName[18] = "古";
        sName[19] = "关";
        sName[20] = "郭";
        sName[21] = "毛";
        sName[22] = "韩";
        sName[23] = "胡";
        sName[24] = "花";
        sName[25] = "洪";
        sName[26] = "侯";
        sName[27] = "黄";
        sName[28] = "贾";
        sName[29] = "蒋";
        sName[30] = "金";
        sName[31] = "廖";
        sName[32] = "梁";
        sName[33] = "李";
        sName[34] = "林";
        sName[35] = "刘";
        sName[36] = "龙";
        sName[37] = "陆";
        sName[38] = "卢";
        sName[39] = "罗";
        sName[40] = "马";
        sName[41] = "牛";
        sName[42] = "庞";
        sName[43] = "裴";
        sName[44] = "彭";
        sName[45] = "戚";
        sName[46] = "齐";
        sName[47] = "钱";
        sName[48] = "乔";
        sName[49] = "秦";
        sName[50] = "邱";
        sName[51] = "裘";
        sName[52] = "仇";
        sName[53] = "沙";
        sName[54] = "商";
        sName[55] = "尚";
        sName[56] = "邵";
        sName[57] = "沈";
        sName[58] = "师";
        sName[59] = "施";
        sName[60] = "宋";
        sName[61] = "孙";
        sName[62] = "童";
        sName[63] = "万";
        sName[64] = "王";
        sName[65] = "魏";
        sName[66] = "卫";
        sName[67] = "吴";
        sName[68] = "武";
        sName[69] = "萧";
        sName[70] = "肖";
        sName[71] = "项";
        sName[72] = "许";
        sName[73] = "徐";
        sName[74] = "薛";
        sName[75] = "杨";
        sName[76] = "羊";
        sName[77] = "阳";
        sName[78] = "易";
        sName[79] = "尹";
        sName[80] = "俞";
        sName[81] = "赵";
        sName[82] = "钟";
        sName[83] = "周";
        sName[84] = "郑";
        sName[85] = "朱";
        sName[86] = "东方";
        sName[87] = "独孤";
        sName[88] = "慕容";
        sName[89] = "欧阳";
        sName[90] = "司马";
        sName[91] = "西门";
        sName[92] = "尉迟";
        sName[93] = "长孙";
        sName[94] = "诸葛";
        sName[95] = "端木";
        sName[96] = "呼延";
        sName[97] = "令狐";
        sName[98] = "司空";
        sName[99] = "司徒";

        // Second array, indexed by b and read on every call.
        Name[0] = "皑";
        Name[1] = "谙";
        Name[2] = "傲";
        Name[3] = "昂";
        Name[4] = "霸";
        Name[5] = "佰";
        Name[6] = "班";
        Name[7] = "邦";
        Name[8] = "备";
        Name[9] = "彪";
        Name[10] = "边";
        Name[11] = "步";
        Name[12] = "明";
        Name[13] = "仓";
        Name[14] = "常";
        Name[15] = "驰";
        Name[16] = "茨";
        Name[17] = "都";
        Name[18] = "东";
        Name[19] = "督";
        Name[20] = "垡";
        Name[21] = "范";
        Name[22] = "邡";
        Name[23] = "风";
        Name[24] = "芙";
        Name[25] = "郜";
        Name[26] = "洪";
        Name[27] = "虎";
        Name[28] = "桦";
        Name[29] = "蒿";
        Name[30] = "济";
        Name[31] = "剑";
        Name[32] = "戡";
        Name[33] = "科";
        Name[34] = "朗";
        Name[35] = "丽";
        Name[36] = "霖";
        Name[37] = "马";
        Name[38] = "瑁";
        Name[39] = "淼";
        Name[40] = "楠";
        Name[41] = "翩";
        Name[42] = "倩";
        Name[43] = "强";
        Name[44] = "沁";
        Name[45] = "晴";
        Name[46] = "然";
        Name[47] = "仁";
        Name[48] = "煞";
        Name[49] = "裳";
        Name[50] = "莘";
        Name[51] = "师";
        Name[52] = "水";
        Name[53] = "嗣";
        Name[54] = "松";
        Name[55] = "棠";
        Name[56] = "仝";
        Name[57] = "忝";
        Name[58] = "宛";
        Name[59] = "玮";
        Name[60] = "戊";
        Name[61] = "熹";
        Name[62] = "骁";
        Name[63] = "雄";
        Name[64] = "奕";
        Name[65] = "勇";
        Name[66] = "寅";
        Name[67] = "郢";
        Name[68] = "幽";
        Name[69] = "聿";
        Name[70] = "郅";
        Name[71] = "忠";
        Name[72] = "胄";
        Name[73] = "竺";
        Name[74] = "卓";
        Name[75] = "孜";
        Name[76] = "宗";
        Name[77] = "族";
        Name[78] = "佐";
        Name[79] = "凯";
        Name[80] = "哲";
        Name[81] = "睿";
        Name[82] = "烁";
        Name[83] = "硕";
        Name[84] = "浩";
        Name[85] = "昊";
        Name[86] = "皓";
        Name[87] = "博";
        Name[88] = "波";
        Name[89] = "定";
        Name[90] = "娥";
        Name[91] = "傅";
        Name[92] = "刚";
        Name[93] = "浒";
        Name[94] = "际";
        Name[95] = "柯";
        Name[96] = "鲁";
        Name[97] = "猛";
        Name[98] = "妮";
        Name[99] = "佩";


        // Third array, indexed by c and read only when n is 3.
        Name1[0] = "皑";
        Name1[1] = "谙";
        Name1[2] = "傲";
        Name1[3] = "昂";
        Name1[4] = "霸";
        Name1[5] = "佰";
        Name1[6] = "班";
        Name1[7] = "邦";
        Name1[8] = "备";
        Name1[9] = "彪";
        Name1[10] = "边";
        Name1[11] = "步";
        Name1[12] = "雪";
        Name1[13] = "仓";
        Name1[14] = "常";
        Name1[15] = "驰";
        Name1[16] = "茨";
        Name1[17] = "都";
        Name1[18] = "东";
        Name1[19] = "督";
        Name1[20] = "垡";
        Name1[21] = "范";
        Name1[22] = "邡";
        Name1[23] = "风";
        Name1[24] = "芙";
        Name1[25] = "郜";
        Name1[26] = "洪";
        Name1[27] = "虎";
        Name1[28] = "桦";
        Name1[29] = "蒿";
        Name1[30] = "济";
        Name1[31] = "剑";
        Name1[32] = "戡";
        Name1[33] = "科";
        Name1[34] = "朗";
        Name1[35] = "丽";
        Name1[36] = "霖";
        Name1[37] = "马";
        Name1[38] = "瑁";
        Name1[39] = "淼";
        Name1[40] = "楠";
        Name1[41] = "翩";
        Name1[42] = "倩";
        Name1[43] = "强";
        Name1[44] = "沁";
        Name1[45] = "晴";
        Name1[46] = "然";
        Name1[47] = "仁";
        Name1[48] = "煞";
        Name1[49] = "裳";
        Name1[50] = "莘";
        Name1[51] = "师";
        Name1[52] = "水";
        Name1[53] = "嗣";
        Name1[54] = "松";
        Name1[55] = "棠";
        Name1[56] = "仝";
        Name1[57] = "忝";
        Name1[58] = "宛";
        Name1[59] = "玮";
        Name1[60] = "戊";
        Name1[61] = "熹";
        Name1[62] = "骁";
        Name1[63] = "雄";
        Name1[64] = "奕";
        Name1[65] = "勇";
        Name1[66] = "寅";
        Name1[67] = "郢";
        Name1[68] = "幽";
        Name1[69] = "聿";
        Name1[70] = "郅";
        Name1[71] = "忠";
        Name1[72] = "胄";
        Name1[73] = "竺";
        Name1[74] = "卓";
        Name1[75] = "孜";
        Name1[76] = "宗";
        Name1[77] = "族";
        Name1[78] = "佐";
        Name1[79] = "凯";
        Name1[80] = "哲";
        Name1[81] = "睿";
        Name1[82] = "烁";
        Name1[83] = "硕";
        Name1[84] = "浩";
        Name1[85] = "昊";
        Name1[86] = "皓";
        Name1[87] = "博";
        Name1[88] = "波";
        Name1[89] = "定";
        Name1[90] = "娥";
        Name1[91] = "傅";
        Name1[92] = "刚";
        Name1[93] = "浒";
        Name1[94] = "际";
        Name1[95] = "柯";
        Name1[96] = "鲁";
        Name1[97] = "猛";
        Name1[98] = "妮";
        Name1[99] = "佩";
    }

}
