/// <summary>
/// Event keys and their values for TJNormetiaAnalysis.Log. Each value group is prefixed with the key it
/// belongs to, e.g. T06_ values go with CLICK_ICON ("T06").
/// </summary>
public class TJNormetiaConstants 
{
	/// <summary>
	/// Keys for the key argument of TJNormetiaAnalysis.Log. TJNormetiaAnalysis itself sends
	/// OPEN_APP at start and DURATION on pause.
	/// </summary>
	public const string OPEN_APP = "T01";
	public const string DURATION = "T02";
	public const string LOGIN_SUCCESS = "T05";
	public const string CLICK_ICON = "T06";
	public const string MAIN_1 = "T08";
	public const string MAIN_2 = "T09";
	public const string SHOP_1 = "T0C";
	public const string SHOP_2 = "T0D";
	public const string SHOP_3 = "T0E";
	public const string END_PAGE = "T0Q";
	public const string CURRENCY_CHANGE = "T0G";
	public const string ITEM_CHANGE = "T0H";
	public const string SHOP_ERROREXIT = "T0C1";

	/// <summary>
	/// Values to log under CLICK_ICON. Only the string is sent; the rest of each constant's name is
	/// a label in code.
	/// </summary>
	public const string T06_普通模式 = "home_normal";
	public const string T06_排行榜 = "home_leaderboard";
	public const string T06_商店 = "home_shop";
	public const string T06_去除广告 = "home_noads";
	public const string T06_banner叉 = "home_xads";
	public const string T06_恢复购买入口 = "home_restore";
	public const string T06_恢复购买 = "restore_purchase";
	public const string T06_挑战模式 = "home_challenge";
	public const string T06_扭蛋机按钮 = "Twisted_eggs";
	public const string T06_扭蛋看广告 = "Twisted_eggs_Ads";

	/// <summary>
	/// The T089_ prefix covers both MAIN_1 (T08) and MAIN_2 (T09), so these values serve either
	/// key.
	/// </summary>
	public const string T089_普通模式 = "mode_normal";
	public const string T089_挑战模式 = "mode_challenge";
	public const string T089_ball模式 = "home_ballbreaker";

	/// <summary>
	/// Values for SHOP_1 ("T0C"). SHOP_ERROREXIT's "T0C1" is a separate key, not part of this
	/// group.
	/// </summary>
	public const string T0C_主界面跳转商城 = "shop_mian";
	public const string T0C_结算界面跳转商城 = "shop_settlement";
	public const string T0C_普通模式 = "shop_normal";
	public const string T0C_挑战模式 = "shop_challenge";

	/// <summary>
	/// T0DE_ values serve both SHOP_2 and SHOP_3.
	/// </summary>
	public const string T0DE_去广告 = "pay_noads";
	public const string T0DE_200金币 = "pay_200coins";
	public const string T0DE_500金币 = "pay_500coins";
	public const string T0DE_900金币 = "pay_900coins";
	public const string T0DE_购买主题 = "pay_theme_";

	/// <summary>
	/// T0Q_ values go with END_PAGE.
	/// </summary>
	public const string T0Q_复活按钮 = "button_revive";
	public const string T0Q_去除广告banner叉 = "button_xads";
	public const string T0Q_分享按钮 = "button_share";
	public const string T0Q_返回 = "button_back";
	public const string T0Q_重新开始 = "button_restart";
	public const string T0Q_排行榜 = "button_leaderboard";
	public const string T0Q_去广告按钮 = "button_noads";
	public const string T0Q_商店按钮 = "button_shop";
	public const string T0Q_看广告加20金币 = "button_ads";

	/// <summary>
	/// T0G_ values go with CURRENCY_CHANGE. Some strings repeat across groups: T0G_Ball模式获得 equals
	/// T089_ball模式, and T0G_购买皮肤 equals T0H_购买获得皮肤. Only the key they are logged with tells these
	/// apart.
	/// </summary>
	public const string T0G_金币充值 = "shop";
	public const string T0G_普通模式获得 = "normal";
	public const string T0G_挑战模式获得 = "challenge";
	public const string T0G_Ball模式获得 = "home_ballbreaker";
	public const string T0G_商店看广告获得 = "shop_ads";
	public const string T0G_扭蛋看广告获得 = "twisted_eggs";
	public const string T0G_购买皮肤 = "buy_skin";
	public const string T0G_购买主题 = "buy_theme";
	public const string T0G_货币类型_金币 = "coin";
	public const string T0G_货币增加 = "0";
	public const string T0G_货币减少 = "1";

	/// <summary>
	/// T0H_ values go with ITEM_CHANGE.
	/// </summary>
	public const string T0H_购买获得皮肤 = "buy_skin";
	public const string T0H_扭蛋获得皮肤 = "twisted_eggs_skin";
	public const string T0H_购买获得主题 = "buy_theme";
}
