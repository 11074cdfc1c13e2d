/// <summary>
/// 服务器返回码。
/// </summary>
public class Info {
	/// <summary>
	/// 兑换 CD-Key（useCDKey.do）返回的 body.res：0 成功（与其他接口一致），其余依次为 1 到 6。
	/// </summary>
	public enum FLAG_CDKEY {
		SUCCESS = 0,
		CDKEY_USED = 1,       // 已兑换过同类型的礼包
		NULL_CDKEY = 2,       // 没有这个 CD-Key
		SAME_CDKEYACTIV = 3,  // 同一活动的 CD-Key（同样显示为无效）
		USED_CDKEY = 4,       // CD-Key 已被使用
		PACKAGE_LESS = 5,     // 背包空间不足
		OVERDUE_CDKEY = 6     // CD-Key 已过期
	}
}
