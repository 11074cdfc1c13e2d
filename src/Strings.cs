/// <summary>
/// Keeps user-facing message texts as public static string fields, grouped by name prefix into
/// areas of card management such as attribute upgrades, help text, evolution, fostering, fusing,
/// unsealing and skills, with one extra field named XXX. The fields are neither const nor readonly,
/// so any code can replace a text while the program runs. The class holds nothing but these
/// strings.
/// </summary>
public class Strings
{
	public static string XXX = "test";
	
	/// <summary>
	/// Short error messages, such as a lost server connection or an operation that cannot be
	/// carried out.
	/// </summary>
	public static string CardManager_Att1 = "强化道具不足或卡牌潜力点不足";
	public static string CardManager_Att2 = "与服务器断开连接";
	public static string CardManager_Att3 = "当前操作无法执行";

	/// <summary>
	/// Five longer help descriptions, one for each card operation: fostering, fusing, upgrading,
	/// skills and evolution.
	/// </summary>
	public static string CardManager_DataShow1 = "通过培养获取潜力，潜力是用于强化的资源。潜力越高则能强化的次数越多";
	public static string CardManager_DataShow2 = "通过吞噬其他卡牌以获取经验，迅速的提升等级";
	public static string CardManager_DataShow3 = "通过强化可以提高卡牌的生命，攻击以及防御属性";
	public static string CardManager_DataShow4 = "当等级达到要求时可以解锁技能栏，并有几率获得技能。同时也可以学习新的技能";
	public static string CardManager_DataShow5 = "卡牌满足一定条件后可以进化成为高阶卡牌，高阶卡牌会拥有更强大的能力";
	
	public static string CardManager_Evolution1 = "当前卡牌已经无法再进化";
	public static string CardManager_Evolution2 = "人之精魄";
	public static string CardManager_Evolution3 = "地之精魄";
	public static string CardManager_Evolution4 = "天之精魄";
	/// <summary>
	/// These two fields each hold a single bracket character, and Evolution7 and Evolution8 are
	/// fragments of a sentence. None of them reads as a full message on its own, so they have to be
	/// combined with other text.
	/// </summary>
	public static string CardManager_Evolution5 = "【";
	public static string CardManager_Evolution6 = "】";
	public static string CardManager_Evolution7 = "进化将要消耗";
	public static string CardManager_Evolution8 = "个";
	public static string CardManager_Evolution9 = "系统消息";
	public static string CardManager_Evolution10 = "道具不足,进化需要消耗铜钱";
	public static string CardManager_Evolution11 = "道具不足,进化需要消耗元宝";	
	/// <summary>
	/// Ends where a value, the evolution level, would follow.
	/// </summary>
	public static string CardManager_Evolution12 = "进化失败，进化等级为";	
	public static string CardManager_Evolution13 = "进化失败";
	public static string CardManager_Evolution14 = "铜钱/元宝不足无法进化";	
	public static string CardManager_Evolution15 = "进化所需等级";	
	
	public static string CardManager_Foster1 = "培养丹*1";
	public static string CardManager_Foster2 = "元宝";
	public static string CardManager_Foster3 = "重置将要消耗元宝";
	public static string CardManager_Foster4 = "重置成功";
	public static string CardManager_Foster5 = "元宝不足";
	public static string CardManager_Foster6 = "培养已满";
	public static string CardManager_Foster7 = "道具或元宝不足";
	public static string CardManager_Foster8 = "强化所需铜钱不足";
	public static string CardManager_Foster9 = "等级已满";
	
	/// <summary>
	/// Fuse3 with Fuse4, and Fuse5 with Fuse4, read as the two parts of a sentence with a number of
	/// experience points expected between them.
	/// </summary>
	public static string CardManager_Fuse1 = "普通融合将获得副卡的部分经验";
	public static string CardManager_Fuse2 = "VIP5开启高级融合将获得副卡全部经验";
	public static string CardManager_Fuse3 = "将获得";
	public static string CardManager_Fuse4 = "点经验"	;
	public static string CardManager_Fuse5 = "将消耗50元宝，获得";
	public static string CardManager_Fuse6 = "卡牌已经无法融合";
	public static string CardManager_Fuse7 = "卡牌融合支付余额不足";
	public static string CardManager_Fuse8 = "【VIP5开启】";
	public static string CardManager_Fuse9 = "VIP等级达到5级才能使用高级融合";
	
	/// <summary>
	/// Help text for the unsealing screen. It states three furnaces that each hold one item and
	/// describes how the unseal timing works.
	/// </summary>
	public static string CardManager_Seal1 = "解封界面拥有3个可以同时进行解封的炉子。每个炉子最多可以同时解封1个魂器";	
	public static string CardManager_Seal2 = "此处可以查看正在解封的魂器属性，根据品质不同，魂器需要解封的时间也不同";	
	public static string CardManager_Seal3 = "点击解封后魂器的解封进度将减少1天。点击停止后，将清除魂器的解封记录，并从解封炉中移除";	
	public static string CardManager_Seal4 = "消耗元宝可以立即解除魂器的封印并获得卡牌，解除每日签到解封的痛苦";	
	public static string CardManager_Seal5 = "没有可以用于解封的道具";
	public static string CardManager_Seal6 = "确认停止解封";
	public static string CardManager_Seal7 = "背包已满无法停止解封";
	public static string CardManager_Seal8 = "今天已经解封过";
	public static string CardManager_Seal9 = "确认快速解封，将会消耗元宝";
	public static string CardManager_Seal10 = "道具不足或者元宝不足";
	public static string CardManager_Seal11 = "卡牌达到上限无法领取";
	public static string CardManager_Seal12 = "解封时间还未到";
	
	public static string CardManager_Skill1 = "当前技能已经满级，无法再提升等级";
	public static string CardManager_Skill2 = "该技能已是最高级";
	/// <summary>
	/// Skill3 and Skill4 form one sentence around a level number.
	/// </summary>
	public static string CardManager_Skill3 = "升级需要";
	public static string CardManager_Skill4 = "级技能升级符";
	public static string CardManager_Skill5 = "技能已经满级";
	public static string CardManager_Skill6 = "技能成功升级";
	public static string CardManager_Skill7 = "道具不足,升级技能需要消耗元宝";
	public static string CardManager_Skill8 = "技能槽无技能";
	public static string CardManager_Skill9 = "元宝不足无法升级"	;
	public static string CardManager_Skill10 = "没有可以学习的技能书";
	public static string CardManager_Skill11 = "您选择的技能无法学习";
	
	public static string CardManager_SkillIcon1 = "点击学习";
	/// <summary>
	/// A fragment that follows a level number to make a label saying the slot unlocks at that
	/// level.
	/// </summary>
	public static string CardManager_SkillIcon2 = "级解锁";
	public static string CardManager_SkillIcon3 = "成功学习技能";

}
