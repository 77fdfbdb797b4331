/*
 * Translates fixed interface strings when the game is not in Japanese mode. LT first asks
 * Language.translateText, returns the text untouched in Japanese mode, and otherwise looks the
 * text up in a two-column table of source string and English replacement. The table's newlines are
 * rewritten to <br> once, on the first lookup that reaches it, and the input gets the same
 * rewrite, so both sides are compared in one form. The overloads that take an argument translate
 * the bare text first and only then pass the result and the argument to StringUtil.replace.
 */
using mySystem;
using mySystem.util;
using System;

namespace system
{
	// 静的なテキスト処理
	public class BririlinText
	{
		// LTメソッドで内部使用するテキスト置換テーブル
		private static readonly string[][] TRANSLATE_TABLE = new string[][]{ new string[]{"画面更宽<br>以及<co=60,100,200>横向旋转</co><br>已成为可能!","<po=c>The display area is now larger and can also be viewed in <co=3366ff>landscape mode</co>!"},new string[]{"已经消除广告显示了！","You've successfully removed ads from the game!"},new string[]{"而且还对应画面旋转了！！在菜单的｢系统｣-｢设定变更｣中可以切换横向旋转的ON/OFF。","You can also rotate the display if your device supports it! Toggle this on or off via \"System\" > \"Options.\""},new string[]{"改变画面，<br>以全新的氛围继续经营吧！","Maybe the new display will offer fresh perspectives on the game! Enjoy!"},new string[]{"请确认通信许可和信号再重新启动。\n关闭通信可能会无法使用部分功能。","Please ensure connections are enabled, check your signal, and restart the app. Some features may be inaccessible with connections disabled."},new string[]{"消息","Message"},new string[]{"消息","Message"},new string[]{"通信中","Transmitting"},new string[]{"了解","OK"},new string[]{"欢迎光临","Welcome!"},new string[]{"售罄","Sold Out"},new string[]{"呵呵呵呵。\n要选哪个呢。","Heh heh. Which do you want?"},new string[]{"通信失败","A communication error occurred."},new string[]{"购买道具","Buy Items"},new string[]{"阅读使用条款(必读)","Read Terms of Use (Required)"},new string[]{"同意条款前往商店","Accept terms and go to Google Play."},new string[]{"购买后重启游戏获得","Restart after purchase to claim items."},new string[]{"去购买","Proceed"},new string[]{"同意条款并购买","Accept terms and proceed"},new string[]{"报告","Alert"},new string[]{"道具顺利送达","Your purchase is here!"},new string[]{"要进哪个呢","Select a Shop"},new string[]{"南瓜商会","Pumpkin Products"},new string[]{"点券商店","Ticket Shop"},new string[]{"哎呀…<br>与总部的<co=60,100,200>通信失败</co>了。","Oh, dear... We <co=60,100,200>can't seem to contact</co> corporate HQ."},new string[]{"请确认信号和通信状态，<br>并再来店里一趟…","Come back to the shop after checking your signal and communications status."},new string[]{"平时是会陈列着很棒的商品的。","Our usual impressive selection of products should be available to you then."},new string[]{"所以…<br>我会等着你的。","We'll be waiting!"},new string[]{"这里是世界级的<br>超稀有｢点券｣专卖店。","Here we sell tickets--premium items not easily found anywhere else in the world."},new string[]{"因为有点小贵，所以请考虑好了再买。","They're a bit pricey, so think carefully before buying, okay?"},new string[]{"呵呵呵。","Heh heh."},new string[]{"呵呵呵<br>欢迎光临。","Welcome!"},new string[]{"啊，很遗憾，<br>那个已经<co=60,100,200>售罄</co>了。<br>请看看其它商品吧。","Ah, unfortunately we're <co=60,100,200>sold out</co> of that, but please have a look at our other offerings."},new string[]{"已经超过点券上限的<0>枚了。","You can't exceed <0> tickets."},new string[]{"啊，真有眼光呢。","Ah, an excellent choice."},new string[]{"那是需要用<co=60,100,200>现实里的货币购买</co>的绝赞商品。","This wonderful item can only be purchased with <co=60,100,200>actual, real-life money</co>."},new string[]{"未成年者请在<co=60,100,200>监护人</co>确认后方可购买。呵呵呵。","Children must check with a <co=60,100,200>parent or guardian</co> before making purchases."},new string[]{"今后店门将随时向你敞开，欢迎你的到来。","This shop will be open at all times now, so stop by anytime."},new string[]{"呵呵呵<br>要再来哦。","Come again!"},new string[]{"<0>","<0>"},new string[]{"游戏 <0>小时<1>分","Play time: <0> hr <1> min"},new string[]{"试着申请","Friend Request"},new string[]{"最多可以在全国范围内<br>申请添加<0>位好友。<br>根据好友合计游戏时间，<br>启动时会发放相应奖励。<br>向对方询问ID号<br>并申请添加好友吧。","You can register up to five<br>friends. You'll earn bonuses<br>at game startup based on their<br>total play time. Ask friends for<br>their IDs to add them."},new string[]{"昵称","Nickname"},new string[]{"昵称 ","nickname"},new string[]{"请输入昵称","Enter a nickname."},new string[]{"请不要输入空格","Nickname cannot include spaces."},new string[]{"含有无法使用的字符","Contains one or more unusable characters."},new string[]{"好友ID","Friend's ID"},new string[]{"好友ID ","friend's ID"},new string[]{"请输入好友ID","Enter your friend's ID."},new string[]{"恭喜你!<br>获得添加新<co=60,100,200>好友</co>的奖励!","Congratulations! You get a bonus for registering a new <co=60,100,200>friend</co>!"},new string[]{"一起玩的话，今后还会得到奖励的!","If you both continue playing, you'll earn more bonuses in the future!"},new string[]{"顺便说一句，请<co=255,0,0>不要删除游戏</co>。一旦删除游戏，好友就会全部消失。","By the way, <co=255,0,0>don't delete this app</co> or all of your friend data will be lost for good."},new string[]{"在玩游戏之前","Getting Started"},new string[]{"请输入你的昵称","Please enter your nickname."},new string[]{"点击这里","Tap here"},new string[]{"※之后也可以改换※","It can be changed later."},new string[]{"OK","OK"},new string[]{"请输入新昵称","Enter a new nickname."},new string[]{"<0>  <1>小时 <2>分","<0>  <1> hr <2> min"},new string[]{"上次启动时","Last Played"},new string[]{"累计","Total:"},new string[]{"<0>小时<1>分","<0> hr <1> min"},new string[]{"发来的申请。","has sent a friend request."},new string[]{"其他<0>件","<0> other(s)"},new string[]{"搜索好友","Find a friend"},new string[]{"好友说明","Help"},new string[]{"告知ID","Share ID"},new string[]{"你的ID在这里(请点击)","Your ID (tap to share)"},new string[]{"在这里搜索","Search here"},new string[]{"在这里输入","Enter here"},new string[]{"搜索","Search"},new string[]{"确认","Message"},new string[]{"通过需要等待一段时间","Approval may take time."},new string[]{"申请","Request"},new string[]{"取消","Cancel"},new string[]{"已申请。","Friend request sent to"},new string[]{"在通过之前请稍等","Please wait for approval."},new string[]{"通知朋友","Message"},new string[]{"关闭","Close"},new string[]{"反馈需要等待一段时间","Updates may take time."},new string[]{"通过","Approve"},new string[]{"拒绝","Decline"},new string[]{"通过好友","Friend Added"},new string[]{"好友增加","New Friend"},new string[]{"<co=0070FF><0></co><br>已经通过了。","<co=0070FF><0></co><br>added."},new string[]{"随着游戏的进行，也许会获得奖励","You may receive bonuses."},new string[]{"※不会通知对方※","The player will not be notified."},new string[]{"删除","Delete"},new string[]{"返回","Back"},new string[]{"要删除\n<0>吗？","Delete<br><0>?"},new string[]{"关于好友","About Friends"},new string[]{"好友奖励(<0>分毎)","Friend Bonus (every <0> min)"},new string[]{"从好友处获得 <co=254,233,1><0></co>小时<co=254,233,1><1></co>分","You got a friend bonus of <co=254,233,1><0></co> hr <co=254,233,1><1></co> min."},new string[]{"(上限)","(Max)"},new string[]{"接受","Claim"},new string[]{"下次再说","Next Time"},new string[]{"获得好友奖励","Friend Bonus"},new string[]{"获得<co=0070FF><0>枚点券</co><br>。","You got<br><co=0070FF><0> tickets</co>."},new string[]{"好友奖励","Friend Bonus"},new string[]{"增加了<co=254,233,1><0>位</co>好友!","New friends: <co=254,233,1><0></co>"},new string[]{"<co=0,128,255><0></co><br>已经成为好友了!","You've added<br><co=0,128,255><0></co>!"},new string[]{"无法进行通信连接。|确认设定时间|并再次挑战吧。&最多可以添加<friend_max>位好友","Transmission failed. Check your settings and try again later."},new string[]{"请输入\n支援专用商店码","请输入商店码"},new string[]{"商店码","商店码"},new string[]{"接收存档","接收存档"},new string[]{"支援专用\n请输入咨询代码","Please enter your\ninquiry support code."},new string[]{"咨询代码","inquiry support code"},new string[]{"推荐游戏情报","Recommended Apps"},new string[]{"返回标题画面","Go to Title Screen"},new string[]{"向朋友推荐这款游戏","Invite your friends!"},new string[]{"无法登录0P。","You can't register 0 points."},new string[]{"无法登录<0>。","You can't register <0>."},new string[]{"进行版本升级","进行版本升级"},new string[]{"发送询问数据\n不会发送个人情报","Send inquiry data? Personal information will not be sent."},new string[]{"全角<0>字","Enter up to <0> characters."}};

		// 静的なテキストの翻訳作業
		public static string LT(string text)
		{
			// 翻訳コードを使用した翻訳・置換
			string translatedText = Language.translateText(text);
			// 翻訳で置換したらここで終了
			if(translatedText != text)
			{
				// The table is consulted only when translateText returns exactly the string it was
				// given, so any change it makes takes precedence over the table.
				return translatedText;
			}

			// 日本語モードの場合はここで終了
			if(Language.japanese())
			{
				// In Japanese mode the caller's text comes back as given, newlines included, and
				// the table is never converted or searched.
				return text;
			}

			// 置換テーブルの改行を変換
			if(!convertTranslateTable_)
			{
				// 一度だけ置換テーブル側の変換を行う
				for(int i = 0;i < TRANSLATE_TABLE.Length;i++)
				{
					// readonly fixes only the array reference, so the element strings can be
					// reassigned in place here; the table is permanently changed for every later
					// call.
					for(int j = 0;j < TRANSLATE_TABLE[i].Length;j++)
					{
						// Both columns are converted, so keys compare against the converted input
						// and replacements come back with <br> instead of newlines.
						TRANSLATE_TABLE[i][j] = StringUtil.replace(TRANSLATE_TABLE[i][j],"\n","<br>");
					}
				}
				// The flag is set only after both loops have finished, so every later call goes
				// straight to the lookup.
				convertTranslateTable_ = true;
			}

			// 改行を<br>に変換
			string convertedText = StringUtil.replace(text,"\n","<br>");

			// テーブルから英語文字を探す
			int langIndex = 1;
			// A linear scan in which the first matching row wins; "消息" appears in two rows, and
			// the earlier one is always the one returned. For example, "请输入\n支援专用商店码" becomes
			// "请输入<br>支援专用商店码", matches the converted key, and returns "请输入商店码".
			for(int i = 0;i < TRANSLATE_TABLE.Length;i++)
			{
				// The length check skips any row that has no column at langIndex; every row shown
				// has two entries, so none is skipped.
				if(langIndex < TRANSLATE_TABLE[i].Length && TRANSLATE_TABLE[i][0].Equals(convertedText))
				{
					// A match returns the table's converted text, so "要删除\n<0>吗？" yields
					// "Delete<br><0>?", while a miss below returns the caller's original string
					// with its newlines unchanged.
					return TRANSLATE_TABLE[i][langIndex];
				}
			}

			// 翻訳できなければ元の文字列
			return text;
		}
		/// <summary>
		/// A static flag shared by every call; it stays false until the first non-Japanese lookup
		/// that gets past translateText.
		/// </summary>
		private static bool convertTranslateTable_ = false;

		// 静的なテキストの翻訳作業
		public static string LT(string text,string arg)
		{
			// Translation runs before substitution, so the lookup key is the raw string with its
			// placeholders such as <0>, not the text after the argument is filled in.
			return StringUtil.replace(LT(text),arg);
		}

		// 静的なテキストの翻訳作業
		public static string LT(string text,int arg)
		{
			// The integer is turned into its decimal string, 5 becomes "5", and then takes the
			// same path as the string overload.
			return StringUtil.replace(LT(text),arg.ToString());
		}
	}
}
