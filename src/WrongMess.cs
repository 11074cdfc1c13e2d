/// <summary>
/// Turns a failed request's numeric result code into a Chinese message for the player. The caller
/// names the request with a WrongMess.URL value and passes the code. Mess looks up that request's
/// table and returns the generic data-error text for any request or code without an entry. Only
/// URL_BATTLE_ALL, URL_OPENPACKAGE, URL_SELLPROP, URL_USEPROP, URL_FREELOTT, URL_MARKET_BUY and the
/// two mail requests have tables.
/// </summary>
public class WrongMess {

    /// <summary>
    /// This nested enum shares the name URL with the global endpoint class, so inside WrongMess the
    /// bare name URL means this enum, and the class needs global::URL. Members mostly mirror the
    /// property names without their trailing 1.
    /// </summary>
    public enum URL
    {
        LOAD_URL,
        BATTLE,
        URL_RANK,
        URL_RANK_BATT,
        URL_RANK_GET,
        URL_MATRIX,
        URL_MATRIX_BATT,
        URL_MATRIX_CLEAR,
        URL_CREATEROLE,
        URL_BUYCARDS,
        URL_OPENPACKAGE,
        URL_SELLPROP,
        URL_USEPROP,
        URL_CARD_ALL,
        URL_EQUIP_ALL,
        URL_EQUIP_SMELT,
        URL_EQUIP_STRENGTH,
        URL_EQUIP_RESET,
        URL_CHECKPOINT_ALL,
        URL_CHECKPOINT_RESULT,
        URL_CHECKPOINT_RESET,
        URL_CARDSHOW_CHANGE_WG,
        URL_CARDSHOW_CHANGE_CG,
        URL_EQUIP_SET,
        URL_CARD_SET,
        URL_CARD_PRE,
        URL_MARKET_BUY,
        URL_MISSION_FINISH,
        URL_MISSION_INFORMATION,
        URL_BOOK_COMPOSE,
        URL_BOOK_CONVERT,
        URL_MERGECARD,
        URL_SETUNLOCK,
        URL_VIEWVOCARD,
        URL_EVOLUTECARD,
        URL_UNLOCKCARD,
        URL_STOPSEAL,
        URL_RECEUNLOCK,
        URL_SAVVYCARD,
        URL_STRENGTH,
        URL_CULTURE,
        URL_FREELOTT,
        URL_TREELOTT,
        Url_GetMail,
        Url_ReadDel,
        /// <summary>
        /// No endpoint property carries this name; it keys the shared battle code table in Mess.
        /// </summary>
        URL_BATTLE_ALL
    };


	/// <summary>
	/// r is the result code. There is no range check, so unknown codes, negative ones included,
	/// keep the default text.
	/// </summary>
	public static string Mess(URL requestUrl,int r)
	{
       
        // Each branch overwrites this default only on a listed code.
        string Mess = "数据出错";
        switch (requestUrl)
        {
            // One table covers battle, ranking, trial and dungeon failures. Codes 9, 16 and 21
            // share one currency text, and 8 and 25 share one stage text, so different codes can
            // read the same to the player.
            case URL.URL_BATTLE_ALL:
                {
                    // Codes 2, 5, 6 and 18 are not listed and keep the default text.
                    switch (r)
                    {
                        case 1:
                            Mess = "角色未登陆";
                            break;
                        case 3:
                            Mess = "角色数据错误";
                            break;
                        case 4:
                            Mess = "玩家没有参战卡牌";
                            break;
                        case 7:
                            Mess = "灵石不足";
                            break;
                        case 8:
                            Mess = "无法挑战当前关卡";
                            break;
                        case 9:
                            Mess = "元宝不足";
                            break;
                        case 10:
                            Mess = "重置出错";
                            break;
                        case 11:
                            Mess = "未达到进入等级";
                            break;
                        case 12:
                            Mess = "今天挑战次数已用完";
                            break;
                        case 13:
                            Mess = "冷却时间结束才可以挑战";
                            break;
                        case 14:
                            // The blocked time window here is fixed text, not computed from a
                            // clock.
                            Mess = "每天23:55到0:05为排位奖励结算时间,不能进行战斗";
                            break;
                        case 15:
                            Mess = "没有奖励可以领取";
                            break;
                        case 16:
                            Mess = "元宝不足";
                            break;
                        case 17:
                            Mess = "您的切磋次数已用完";
                            break;
                        case 19:
                            Mess = "无法挑战排名比自己低的对手";
                            break;
                        case 20:
                            Mess = "背包已满,无法领取";
                            break;
                        case 21:
                            Mess = "元宝不足";
                            break;
                        case 22:
                            Mess = "当前体力不足";
                            break;
                        case 23:
                            Mess = "NPC数据出错";
                            break;
                        case 24:
                            Mess = "您的诛仙阵刷新次数不足,提升VIP等级可以增加刷新次数!";
                            break;
                        case 25:
                            Mess = "无法挑战当前关卡";
                            break;
                        case 26:
                            Mess = "您的英雄副本刷新次数不足,提升VIP等级可以增加刷新次数!";
                            break;
                    }
                }
                break;
            // Meanings differ from the battle table: here 1 is a balance shortfall, and "not
            // logged in" is 3.
            case URL.URL_OPENPACKAGE:
                {
                    switch (r)
                    {
                        case 1:
                            Mess = "您的余额不足";
                            break;
                        case 3:
                            Mess = "角色未登陆";
                            break;
                        case 4:
                            Mess = "已经开满";
                            break;
                    }
                }
                break;
            case URL.URL_SELLPROP:
                {
                    switch (r)
                    {
                        case 1:
                            Mess = "售出失败";
                            break;
                        case 3:
                            Mess = "角色未登陆";
                            break;
                    }

                }
                break;
            case URL.URL_USEPROP:
                {
                    switch (r)
                    {
                        case 1:
                            Mess = "使用失败";
                            break;
                        case 3:
                            Mess = "角色未登陆";
                            break;
                        // Here 7 reports a full bag and 8 full stamina.
                        case 7:
                            Mess = "背包已满";
                            break;
                        case 8:
                            Mess = "体力已满";
                            break;
                    }
                }
                break;
            case URL.URL_FREELOTT:
                {
                    switch (r)
                    {
                        case 3:
                            Mess = "角色未登陆";
                            break;
                        // Here 4 is the currency shortfall and 5 no tries left; code 1 has no
                        // entry.
                        case 4:
                            Mess = "元宝不足";
                            break;
                        case 5:
                            Mess = "剩余次数不足";
                            break;
                        case 6:
                            Mess = "背包已满";
                            break;
                    }
                }
                break;
            case URL.URL_MARKET_BUY:
                {
                    switch (r)
                    {
                        case 5:
                            Mess = "您的余额不足";
                            break;
                        case 6:
                            Mess = "背包已满";
                            break;
                    }
                }
                break;
            // The first label has no statements, so C# lets it fall through, and both mail
            // requests share one table.
            case URL.Url_GetMail:
            case URL.Url_ReadDel:
                {
                    switch (r)
                    {
                        case 2:
                            Mess = "没有附件可以领取";
                            break;
                        case 3:
                            Mess = "没有该邮件信息";
                            break;
                        case 4:
                            Mess = "邮件已过期";
                            break;
                        case 5:
                            Mess = "背包已满";
                            break;
                    }
                    // The break inside the block ends the switch section, since C# requires every
                    // non-empty section to end in a jump.
                    break;
                }
            default:
                break;
        }

        return Mess;
	}
}
