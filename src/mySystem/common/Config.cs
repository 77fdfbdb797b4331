/*
 * Holds build-wide flags, drawing counters and the server URLs. The static constructor fixes
 * APPLI_TYPE and the query string shared by the CGI URLs. The URL fields stay null until
 * init(sourceUrl) builds them from a base path plus that query. convertExtension rewrites asset
 * extensions to the formats used by the selected application type, and the asset readers apply it
 * before opening files.
 */
using System;
using mySystem.util;
using mySystem.ui;

using UnityEngine;

namespace mySystem.common
{
	public class Config
	{
		public static readonly int APPLITYPE_DOCOMO = 0;
		public static readonly int APPLITYPE_SOFTBANK = 1;
		public static readonly int APPLITYPE_ANDROID = 2;
		public static readonly int APPLITYPE_IPHONE = 3;
		public static readonly bool DEBUG = true;
		/// <summary>
		/// Assigned only in the static constructor, so it is fixed for the whole run.
		/// </summary>
		public static readonly int APPLI_TYPE;
		// DOCOMO:0
		// SoftBank:1
		
		// 配布の初注エルデータを作成する際にtrueにしておいてください
		public static readonly bool PTW = false;
		
		//----------------------------------------
		public static readonly bool USE_HEAP_STORAGE = true;
		public static readonly bool COUNT_ENABLE = DEBUG;
		public static readonly bool PRINT = DEBUG;
		
		public static readonly int LANGUAGE = 0; // 0 日本語, 1 英語
		public static readonly bool REGIST_ENABLE = true;
		
		public static readonly bool TRIAL_VERSION = false;
		
		
		public static bool ADMOB_ENABLE = true;
		
		public static readonly bool DEBUG_CMD =	DEBUG;
		public static bool SHOW_DEBUG = DEBUG && !PTW;
		public static readonly bool DEBUG_FAST = DEBUG;
		
		/// <summary>
		/// Unlike the readonly flags, these are writable statics shared by every caller.
		/// </summary>
		public static int drawImageCount_;
		public static int drawStringCount_;
		public static int drawShapeCount_;
		public static int drawImageArea_;
		public static int drawSourceImageArea_;
		public static int createImageArea_;
		public static int checkCount_;
		public static long updataTime_;
		public static long drawTime_;
		
		/** 製品版 */
		public static readonly int PID = 14;
		public static readonly string PID_NAME = "cGlk";
		
		private static readonly string CGI_COMMON_QUERY; 
		
		/** アプリケーション名 */
		public static readonly string APPLI_NAME = "Daishizen_ja";
		public static readonly string APPLICATION_NAME = "大自然物语";
		
		public static string URL_REGIST;
		public static string URL_RANKING;
		public static string URL_REGIST_SCORE;
		public static string URL_GET_SCORE;
		public static string URL_DATA;
		public static string URL_SITE;
		public static string URL_VERSIONUP;
		public static string URL_SP;
		public static string URL_PACKAGE;
		public static string URL_FAQ;
		// FAQを起動する
		public static string URL_PHP_HOME;
		
		public static string URL_HOWTO;	// 使い方を見るボタンでWEBブラウザを起動する時に使用するURL
		
		private Config()
		{
		}
		
		/// <summary>
		/// Runs before Config is first used. Platforms other than Android and iPhone, such as the
		/// editor, fall back to the Android type, so they get Android URLs and extensions.
		/// </summary>
		static Config()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				APPLI_TYPE = APPLITYPE_ANDROID;
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				APPLI_TYPE = APPLITYPE_IPHONE;
			}
			else
			{
				APPLI_TYPE = APPLITYPE_ANDROID;
			}
			
			if (APPLI_TYPE == APPLITYPE_DOCOMO)
			{
				CGI_COMMON_QUERY = "uid=NULLGWDOCOMO";
			}
			else
			{
				CGI_COMMON_QUERY = "uid=1&sid=PL91";
			}
		}

		/// <summary>
		/// A null sourceUrl is treated as empty before any path is cut from it.
		/// </summary>
		public static void init(string sourceUrl)
		{
			if (sourceUrl == null)
			{
				sourceUrl = string.Empty;
			}
			
			string gameName = APPLI_NAME;
			// Drops everything from the first underscore onward, so "Daishizen_ja" gives
			// "Daishizen"; a name without an underscore is kept whole.
			int spno = APPLI_NAME.IndexOf('_');
			if (spno != -1)
			{
				gameName = gameName.Substring(0, spno);
			}
			// 使用するサブドメインを設定
			int useSubDomain = -1;
			
			if (APPLI_TYPE == APPLITYPE_ANDROID || APPLI_TYPE == APPLITYPE_IPHONE)
			{
				// On Android and iPhone the caller's sourceUrl is replaced by the package URL, and
				// every path below derives from it.
				URL_PACKAGE = "http://portal.example/pkg/gm" + PID + "/" + APPLI_NAME + ".jar";
				sourceUrl = URL_PACKAGE;
			}
			
			// 現在ロードしているアプリケーションのPATH
			string backPath = sourceUrl.Substring(0, sourceUrl.LastIndexOf('/') + 1);
			
			// 現在ロードしているアプリケーションのPATH
			string mainPath =  backPath.Substring(0, backPath.IndexOf("/", 7)) + "/";
			string cgiPath = backPath; 
			if (APPLI_TYPE != APPLITYPE_ANDROID || APPLI_TYPE != APPLITYPE_IPHONE)
			{
				cgiPath += "../../cgi/";
			}
				
			// Each CGI URL is cgiPath plus a script name, the common query and the pid.
			URL_REGIST = cgiPath + "regist.php?" + CGI_COMMON_QUERY + "&pid=" + PID;
			URL_RANKING = cgiPath + "ranking.php?" + CGI_COMMON_QUERY + "&pid=" + PID;
			URL_REGIST_SCORE = cgiPath + "regist_score.php?" + CGI_COMMON_QUERY + "&pid=" + PID;
			URL_GET_SCORE = cgiPath + "get_score.php?" + CGI_COMMON_QUERY + "&pid=" + PID;
			URL_DATA = backPath + (useSubDomain != -1 ? "sb/" : "903/");
			URL_SITE = mainPath + "?" + CGI_COMMON_QUERY + "&from=gm" + PID;
			URL_SP = backPath + "save.php?" + CGI_COMMON_QUERY + "&pid=" + PID;
			URL_PACKAGE = sourceUrl;
			URL_PHP_HOME = backPath + "php/";
			URL_HOWTO = "http://portal.example/android/howto/howto_gm" + PID + ".html";
			
			// These branches override the URL_SITE built above, choosing the Japanese or English
			// page through Language.japanese().
			if (APPLI_TYPE == APPLITYPE_ANDROID)
			{
				URL_SITE = Language.japanese() ? "http://portal.example/android/?pid=" + PID + "&from=on50" : 
					"http://portal.example/android/en/?pid=" + PID + "&from=on50";
				URL_FAQ = Language.japanese() ? "http://portal.example/android/faq.html" : "http://portal.example/android/en/faq.html";
			}
			else if (APPLI_TYPE == APPLITYPE_IPHONE)
			{
				URL_SITE = Language.japanese() ? "http://portal.example/iphone/?pid=" + PID + "&from=on50" : 
					"http://portal.example/iphone/en/?pid=" + PID + "&from=on50";
				URL_FAQ = Language.japanese() ? "http://portal.example/iphone/faq.html" : "http://portal.example/iphone/en/faq.html";

			}
			else if (APPLI_TYPE == APPLITYPE_SOFTBANK)
			{
				if( useSubDomain == 0)
				{
					URL_SP = "http://distributor-a.example/SB/game/spout/gm" + PID + "/";
					URL_SITE = "http://distributor-a.example/?uid=1&sid=PL91&from=gm" + PID;
					URL_VERSIONUP = "http://distributor-a.example/i/f/game.php?cmd=download&" + PID_NAME + "=" + PID + "&v=1";
				}
				else if( useSubDomain == 1)
				{
					URL_SP = "http://distributor-b.example/SB/game/spout/gm" + PID + "/";
					URL_SITE = "http://distributor-b.example/?uid=1&sid=PL91&from=gm" + PID;
					URL_VERSIONUP = "http://distributor-b.example/i/f/game.php?cmd=download&" + PID_NAME + "=" + PID + "&v=1";
				}
				else if( useSubDomain == 2)
				{
					URL_SP = "http://apps.example/appli/" + gameName + "/bin/SB/";
					URL_SITE = "http://download.example/download/htm/YOUR_ACCOUNT_ID/" + APPLI_NAME + ".htm";
					URL_VERSIONUP = "http://download.example/download/htm/YOUR_ACCOUNT_ID/" + APPLI_NAME + ".htm";
				}
			}
			// On an Android device only, the language index is written into a static LANGUAGE
			// field of a Java class through AndroidJavaClass.
			if (Application.platform == RuntimePlatform.Android)
			{
				var staticClass = new AndroidJavaClass("bririlin.common.cfg.Config");
				staticClass.SetStatic<int>("LANGUAGE", Language.get());
			}
		}
		
		/// <summary>
		/// On Android or iPhone, "bg.gif" becomes "bg.png", "se.mld" becomes "se.ogg" and "map.dat"
		/// becomes "map.bytes". Names with other extensions pass through unchanged.
		/// </summary>
		public static string convertExtension(string file) {
			if (APPLI_TYPE == APPLITYPE_SOFTBANK) {
				file = MyCanvas.replace(file, ".gif", ".png");
				file = MyCanvas.replace(file, ".mld", ".spf");
			}
			if (APPLI_TYPE == APPLITYPE_ANDROID || APPLI_TYPE == APPLITYPE_IPHONE)
			{
				file = MyCanvas.replace(file, ".gif", ".png");
				file = MyCanvas.replace(file, ".mld", ".ogg");
				file = MyCanvas.replace(file, ".dat", ".bytes");
			}
			return file;
		}
	}
}
