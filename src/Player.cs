/*
 * Holds one process-wide player record. It covers account and session data, currencies and
 * counters, equipped items with their summed stats, two message queues, a server list, and
 * int-keyed lookup tables that each come with a bool flag. GetInstance lazily creates the single
 * object behind a private constructor, so every caller reads and writes the same fields. Nearly
 * every member is a plain get/set pair with no checks. The only logic is the equipment totals,
 * which clearEquip zeroes and calculat adds to, and getBroadcast4One, which drains the two string
 * queues with Broadcast4gm taking priority over Broadcast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using MiniJSON;
/// <summary>
/// Every member is instance state on the one object returned by GetInstance. Values therefore
/// persist until overwritten, and a change made through any caller is visible to every other
/// caller.
/// </summary>
public class Player
{
    /// <summary>
    /// Private, so new Player() cannot be called from outside the class and GetInstance is the
    /// entry point to the shared instance.
    /// </summary>
    private Player()
    {
    }
    private long playerId;
	  public long PlayerId {
		get { return playerId; }
		set {playerId = value; }
	}
	private int chargeNum;
	public int ChargeNum {
		get { return chargeNum; }
		set {chargeNum = value; }
	}
    /// <summary>
    /// String fields without an initializer, such as Name, Account, Pass and Uid, are null until
    /// assigned, unlike SessionId further down.
    /// </summary>
    private string name;
    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    private int level;
    public int Level
    {
        get { return level; }
        set { level = value; }
    }
 
    /// <summary>
    /// Rank, Vcoin and Exp are long while Gold and most counters are int, so a value from a wider
    /// source must fit in int before it is stored in one of the int fields.
    /// </summary>
    private long rank;
    public long Rank
    {
        get { return rank; }
        set { rank = value; }
    }
    private int sex;
    public int Sex
    {
        get { return sex; }
        set { sex = value; }
    }

	private long vcoin;
    public long Vcoin
    {
        get { return vcoin; }
        set { vcoin = value; }
    }
    private int vip_level;
    public int Vip_level
    {
        get { return vip_level; }
        set { vip_level = value; }
    }
    private long exp;
    public long Exp
    {
        get { return exp; }
        set { exp = value; }
    }
    private int face;
    public int Face
    {
        get { return face; }
        set { face = value; }
    }

    private int gold;
    public int Gold
    {
        get { return gold; }
        set { gold = value; }
    }

	private int health;//体力
	public int Health{
		get{return health;}
		set{health=value;}
	}
	private int hp;
	public int Hp{
		get{return hp;}
		set{hp=value;}
	}

    private int healthAdd;
    public int HealthAdd
    {
        get { return healthAdd; }
        set { healthAdd = value; }
    }


    private int mobility;
    public int Mobility
    {
        get { return mobility; }
        set { mobility = value; }
    }

    /// <summary>
    /// Stored independently of Mobility; nothing here clamps Mobility to this maximum, so any limit
    /// has to be applied wherever Mobility is set.
    /// </summary>
    private int maxMobility;

    public int MaxMobility
    {
        get { return maxMobility; }
        set { maxMobility = value; }
    }

    private int maxcard;
    public int Maxcard
    {
        get { return maxcard; }
        set { maxcard = value; }
    }
    private int pregr;
    public int Pregr
    {
        get { return pregr; }
        set { pregr = value; }
    }

    /// <summary>
    /// Unlike the card and equipment lists below, this list has no initializer and stays null until
    /// assigned, so it must be checked before use.
    /// </summary>
    public List<CardPhoto> cardphotos;
    /// <summary>
    /// Holds the single instance; it is null until the first GetInstance call, and no code in this
    /// class resets it afterwards.
    /// </summary>
    private static Player player_instance = null;



    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call, so
    /// there is never more than one Player reachable through this method.
    /// </summary>
    public static Player GetInstance()
    {
        if (player_instance == null)
        {
            player_instance = new Player();
        }
        return player_instance;
    }
    //server
    private string sessionId = string.Empty;
    /// <summary>
    /// Starts as string.Empty rather than null, so an unset session can be tested with an equality
    /// or length check without a null guard.
    /// </summary>
    public string SessionId
    {
        get { return sessionId; }
        set { sessionId = value; }
    }
    
    //账号
    private string account;
    public string Account
    {
        get { return account; }
        set { account = value; }
    }
    //密码
    private string pass;
    public string Pass
    {
        get { return pass; }
        set { pass = value; }
    }
    //关卡
    private int last_copyid;
    public int Last_copyid
    {
        get { return last_copyid; }
        set { last_copyid = value; }
    }
    //当前关卡
    private int nowCopyId;
    public int NowCopyId
    {
        get { return nowCopyId; }
        set { nowCopyId = value; }
    }
    //背景音乐
    private int music;
    public int Music
    {
        get { return music; }
        set { music = value; }
    }
    //music经过设置
    private bool musicChg;
    public bool MusicChg
    {
        get { return musicChg; }
        set { musicChg = value; }
    }

    //自动战斗开启关卡
    private int opencopy;
    public int Opencopy
    {
        get { return opencopy; }
        set { opencopy = value; }
    }



    //是否有未读邮件
    private int mailIconState;
    public int MailIconState
    {
        get { return mailIconState; }
        set { mailIconState = value; }
    }

    /// <summary>
    /// Read and written alongside MailIconState; this class never changes either value on its own,
    /// so both stay as the last caller left them.
    /// </summary>
    private bool mailIconChg;
    public bool MailIconChg
    {
        get { return mailIconChg; }
        set { mailIconChg = value; }
    }
	//幸运池
	private int freeLott;
    public int FreeLott
    {
        get { return freeLott; }
        set { freeLott = value; }
    }
    private int treeLott;
    public int TreeLott
    {
        get { return treeLott; }
        set { treeLott = value; }
    }
    /// <summary>
    /// No initializer, so Lott is null until a list is assigned.
    /// </summary>
    private List<int> lott;
    public List<int> Lott
    {
        get { return lott; }
        set { lott = value; }
    }
    private int freshLevel;
    public int FreshLevel
    {
        get { return freshLevel; }
        set { freshLevel = value; }
    }
    private int loginDay;
    public int LoginDay
    {
        get { return loginDay; }
        set { loginDay = value; }
    }
    private bool showLott;
    public bool ShowLott
    {
        get { return showLott; }
        set { showLott = value; }
    }
    /// <summary>
    /// These bools are stored flags only; nothing here derives them from Level, so they can
    /// disagree with it until a caller updates them.
    /// </summary>
    private bool reachLevel10;
    public bool ReachLevel10
    {
        get { return reachLevel10; }
        set { reachLevel10 = value; }
    }
    private bool reachLevel15;
    public bool ReachLevel15
    {
        get { return reachLevel15; }
        set { reachLevel15 = value; }
    }
    /// <summary>
    /// These DateTime fields hold the struct default, DateTime.MinValue, until assigned, so any
    /// comparison against the current time treats an unset value as far in the past.
    /// </summary>
    private DateTime dt;
    public DateTime Dt
    {
        get { return dt; }
        set { dt = value; }
    }
    private DateTime dble;
    public DateTime Dble
    {
        get { return dble; }
        set { dble = value; }
    }
    private DateTime lastfillmobi;
    public DateTime Lastfillmobi
    {
        get { return lastfillmobi; }
        set { lastfillmobi = value; }
    }
    private DateTime lastfillvcoin;
    public DateTime Lastfillvcoin
    {
        get { return lastfillvcoin; }
        set { lastfillvcoin = value; }
    }
    private DateTime lastfillgold;
    public DateTime Lastfillgold
    {
        get { return lastfillgold; }
        set { lastfillgold = value; }
    }
    private float timeStren;
    public float TimeStren
    {
        get { return timeStren; }
        set { timeStren = value; }
    }

    /// <summary>
    /// Initialized to empty lists so callers can Add straight away. As public fields they can also
    /// be replaced outright, and code that kept a reference to the old list will not see the new
    /// one.
    /// </summary>
    public List<Card> attCards = new List<Card>();
    public List<Card> attCardsPre = new List<Card>();
    public List<Card> cards = new List<Card>();
    /// <summary>
    /// Emptied by clearEquip together with the four totals below.
    /// </summary>
    public List<Prop> attEquip = new List<Prop>();

    /// <summary>
    /// The four Equip* totals are sums built up by calculat and are not recomputed from attEquip.
    /// They match the list only if every equipped item is passed to calculat after a clearEquip.
    /// </summary>
    private int equipAtt;
    public int EquipAtt
    {
        get { return equipAtt; }
        set { equipAtt = value; }
    }
    private int equipDef;
    public int EquipDef
    {
        get { return equipDef; }
        set { equipDef = value; }
    }
    private int equipHp;
    public int EquipHp
    {
        get { return equipHp; }
        set { equipHp = value; }
    }
    private int equipVec;
    public int EquipVec
    {
        get { return equipVec; }
        set { equipVec = value; }
    }
    /// <summary>
    /// Resets the equipped list and all four totals to zero. Call it before summing again;
    /// otherwise calculat adds onto the previous totals and each item is counted twice.
    /// </summary>
    public void clearEquip()
    {
        attEquip.Clear();
        equipAtt = 0;
        equipDef = 0;
        equipHp = 0;
        equipVec = 0;
    }
    /// <summary>
    /// Adds one item's stats onto the running totals with no bounds checks. Example: after
    /// clearEquip, calculat(10, 5, 0, 2) then calculat(3, 0, 20, 0) leaves EquipAtt 13, EquipDef 5,
    /// EquipHp 20 and EquipVec 2. Negative arguments subtract, and int addition wraps on overflow
    /// in the default unchecked context.
    /// </summary>
    public void calculat(int att, int def, int hp, int vec)
    {
        equipAtt += att;
        equipDef += def;
        equipHp += hp;
        equipVec += vec;
    }

    /// <summary>
    /// Lookup tables keyed by int id. Prop's stat constructor reads this one through the indexer,
    /// so an id must already be present here before such a Prop is built.
    /// </summary>
    private Dictionary<int, PropBin> bin_props = new Dictionary<int, PropBin>();
    public Dictionary<int, PropBin> Bin_props
    {
        get { return bin_props; }
        set { bin_props = value; }
    }
    /// <summary>
    /// Each table has a matching Init_* bool that starts false. This class only stores the flags
    /// and never sets them, and replacing a table through its setter leaves its flag unchanged.
    /// </summary>
    private bool init_props;
    public bool Init_props
    {
        get { return init_props; }
        set { init_props = value; }
    }
    private Dictionary<int, CardBin> bin_cards = new Dictionary<int, CardBin>();
    public Dictionary<int, CardBin> Bin_cards
    {
        get { return bin_cards; }
        set { bin_cards = value; }
    }
    private bool init_cards;
    public bool Init_cards
    {
        get { return init_cards; }
        set { init_cards = value; }
    }
    private Dictionary<int, SkillBin> bin_skills = new Dictionary<int, SkillBin>();
    public Dictionary<int, SkillBin> Bin_skills
    {
        get { return bin_skills; }
        set { bin_skills = value; }
    }
    private bool init_skills;
    public bool Init_skills
    {
        get { return init_skills; }
        set { init_skills = value; }
    }
    private Dictionary<int, CopynpcBin> bin_copynpcs = new Dictionary<int, CopynpcBin>();
    public Dictionary<int, CopynpcBin> Bin_copynpcs
    {
        get { return bin_copynpcs; }
        set { bin_copynpcs = value; }
    }
    private bool init_copynpcs;
    public bool Init_copynpcs
    {
        get { return init_copynpcs; }
        set { init_copynpcs = value; }
    }
    private Dictionary<int, TaskBin> bin_tasks = new Dictionary<int, TaskBin>();
    public Dictionary<int, TaskBin> Bin_tasks
    {
        get { return bin_tasks; }
        set { bin_tasks = value; }
    }
    private bool init_tasks;
    public bool Init_tasks
    {
        get { return init_tasks; }
        set { init_tasks = value; }
    }
    private Dictionary<int, CzdropBin> bin_czdrops = new Dictionary<int, CzdropBin>();
    public Dictionary<int, CzdropBin> Bin_czdrops
    {
        get { return bin_czdrops; }
        set { bin_czdrops = value; }
    }
    private bool init_czdrops;
    public bool Init_czdrops
    {
        get { return init_czdrops; }
        set { init_czdrops = value; }
    }
    private Dictionary<int, VipBin> bin_vips = new Dictionary<int, VipBin>();
    public Dictionary<int, VipBin> Bin_vips
    {
        get { return bin_vips; }
        set { bin_vips = value; }
    }
    private bool init_vips;
    public bool Init_vips
    {
        get { return init_vips; }
        set { init_vips = value; }
    }
    private Dictionary<int, ExpBin> bin_exps = new Dictionary<int, ExpBin>();
    public Dictionary<int, ExpBin> Bin_exps
    {
        get { return bin_exps; }
        set { bin_exps = value; }
    }
    private bool init_exps;
    public bool Init_exps
    {
        get { return init_exps; }
        set { init_exps = value; }
    }
    /// <summary>
    /// Plain stored values; this class does not derive them from Bin_exps or any other table.
    /// </summary>
    private int playerExpMax;
    public int PlayerExpMax
    {
        get { return playerExpMax; }
        set { playerExpMax = value; }
    }
    private int cardExpMax;
    public int CardExpMax
    {
        get { return cardExpMax; }
        set { cardExpMax = value; }
    }
    private Dictionary<int, MainHelpBin> bin_help = new Dictionary<int, MainHelpBin>();
    public Dictionary<int, MainHelpBin> Bin_help
    {
        get { return bin_help; }
        set { bin_help = value; }
    }
    private bool init_help;
    public bool Init_help
    {
        get { return init_help; }
        set { init_help = value; }
    }
    private Dictionary<int, CopyBin> bin_copys = new Dictionary<int, CopyBin>();
    public Dictionary<int, CopyBin> Bin_copys
    {
        get { return bin_copys; }
        set { bin_copys = value; }
    }
    private bool init_copys;
    public bool Init_copys
    {
        get { return init_copys; }
        set { init_copys = value; }
    }
    private Dictionary<int, SenceBin> bin_sences = new Dictionary<int, SenceBin>();
    public Dictionary<int, SenceBin> Bin_sences
    {
        get { return bin_sences; }
        set { bin_sences = value; }
    }
    private bool init_sences;
    public bool Init_sences
    {
        get { return init_sences; }
        set { init_sences = value; }
    }
    private Dictionary<int, ShopBin> bin_shops = new Dictionary<int, ShopBin>();
    public Dictionary<int, ShopBin> Bin_shops
    {
        get { return bin_shops; }
        set { bin_shops = value; }
    }
    private bool init_shops;
    public bool Init_shops
    {
        get { return init_shops; }
        set { init_shops = value; }
    }
    private Dictionary<int, TujianBin> bin_tujians = new Dictionary<int, TujianBin>();
    public Dictionary<int, TujianBin> Bin_tujians
    {
        get { return bin_tujians; }
        set { bin_tujians = value; }
    }
    private bool init_tujians;
    public bool Init_tujians
    {
        get { return init_tujians; }
        set { init_tujians = value; }
    }
    private Dictionary<int, Copy4UIBin> bin_copy4uis = new Dictionary<int, Copy4UIBin>();
    public Dictionary<int, Copy4UIBin> Bin_copy4uis
    {
        get { return bin_copy4uis; }
        set { bin_copy4uis = value; }
    }
    private bool init_copy4uis;
    public bool Init_copy4uis
    {
        get { return init_copy4uis; }
        set { init_copy4uis = value; }
    }
    private Dictionary<int, PriceBin> bin_prices = new Dictionary<int, PriceBin>();
    public Dictionary<int, PriceBin> Bin_prices
    {
        get { return bin_prices; }
        set { bin_prices = value; }
    }
    private bool init_prices;
    public bool Init_prices
    {
        get { return init_prices; }
        set { init_prices = value; }
    }
    /// <summary>
    /// Bannedlist and Tips are plain string lists rather than id-keyed tables, but they follow the
    /// same pattern of a paired Init_* flag and start out empty.
    /// </summary>
    private List<string> bannedlist = new List<string>();
    public List<string> Bannedlist
    {
        get { return bannedlist; }
        set { bannedlist = value; }
    }
    private bool init_bannedlist;
    public bool Init_bannedlist
    {
        get { return init_bannedlist; }
        set { init_bannedlist = value; }
    }
    private Dictionary<int, LoginRewardBin> bin_logins = new Dictionary<int, LoginRewardBin>();
    public Dictionary<int, LoginRewardBin> Bin_logins
    {
        get { return bin_logins; }
        set { bin_logins = value; }
    }
    private bool init_logins;
    public bool Init_logins
    {
        get { return init_logins; }
        set { init_logins = value; }
    }
    private Dictionary<int, AnounceBin> bin_anounce = new Dictionary<int, AnounceBin>();
    public Dictionary<int, AnounceBin> Bin_anounce
    {
        get { return bin_anounce; }
        set { bin_anounce = value; }
    }
    private bool init_anounce;
    public bool Init_anounce
    {
        get { return init_anounce; }
        set { init_anounce = value; }
    }
    private List<string> tips = new List<string>();
    public List<string> Tips
    {
        get { return tips; }
        set { tips = value; }
    }
    private bool init_tips;
    public bool Init_tips
    {
        get { return init_tips; }
        set { init_tips = value; }
    }
    private Dictionary<int, DialogueBin> bin_dialogues = new Dictionary<int, DialogueBin>();
    public Dictionary<int, DialogueBin> Bin_dialogues
    {
        get { return bin_dialogues; }
        set { bin_dialogues = value; }
    }
    private bool init_dias;
    public bool Init_dias
    {
        get { return init_dias; }
        set { init_dias = value; }
    }
    /// <summary>
    /// Two first-in, first-out queues of pending messages read by getBroadcast4One, which serves
    /// Broadcast4gm before Broadcast.
    /// </summary>
    private Queue<string> broadcast = new Queue<string>();
    public Queue<string> Broadcast
    {
        get { return broadcast; }
        set { broadcast = value; }
    }
    private Queue<string> broadcast4gm = new Queue<string>();
    public Queue<string> Broadcast4gm
    {
        get { return broadcast4gm; }
        set { broadcast4gm = value; }
    }
    /// <summary>
    /// Removes and returns one message per call: the oldest Broadcast4gm entry while that queue has
    /// any, otherwise the oldest Broadcast entry, otherwise string.Empty. Example: with one entry
    /// in Broadcast4gm and two in Broadcast, three calls return the Broadcast4gm entry and then the
    /// two Broadcast entries in order, and a fourth call returns an empty string. An empty result
    /// therefore means both queues are drained.
    /// </summary>
    public string getBroadcast4One()
    {
        if (broadcast4gm.Count > 0)
        {
            return broadcast4gm.Dequeue();
        }
        if (broadcast.Count > 0)
        {
            return broadcast.Dequeue();
        }
        return string.Empty;
    }
    private int last_login_server;
    public int Last_login_server
    {
        get { return last_login_server; }
        set { last_login_server = value; }
    }
    private List<Server> servers = new List<Server>();
    public List<Server> Servers
    {
        get { return servers; }
        set { servers = value; }
    }
    private string uid;
    public string Uid
    {
        get { return uid; }
        set { uid = value; }
    }
    private bool useGC;
    public bool UseGC
    {
        get { return useGC; }
        set { useGC = value; }
    }
    /// <summary>
    /// The only numeric field here with a non-zero start value: Channelid is 1 until assigned,
    /// while every other int and long starts at 0.
    /// </summary>
    private int channelid = 1;
    public int Channelid
    {
        get { return channelid; }
        set { channelid = value; }
    }
}
