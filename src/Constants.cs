/*
 * Central store for the game's shared values: a version built from four static fields, two enums,
 * and many string constants used as keys, labels and store, leaderboard, achievement and ad
 * identifiers. GET_VERSION reads the version fields, and SET_VERSION rewrites the middle and small
 * parts from the current clock, so a version read after SET_VERSION differs from one read before
 * it. SocialController compares the purchase identifiers with store product ids and passes the
 * achievement and leaderboard identifiers to the game service.
 */
using UnityEngine;
using System;
using UnionAssets.FLE;

public static class CONSTANTS{

	/// <summary>
	/// The version parts are mutable static floats rather than constants so that SET_VERSION can
	/// overwrite VERSION_MID and VERSION_SMALL at run time; this class never changes VERSION_MAIN
	/// or VERSION_CHAR.
	/// </summary>
	public static float VERSION_MAIN = 4f;
	public static float VERSION_MID  = 2f;
	public static float VERSION_SMALL = 5f;
	public static string VERSION_CHAR = "b";

	//Google Analitics
	public const string GoogleAnalitics_Restart 		= "Restart";
	public const string GoogleAnalitics_Start 			= "Start";

	public const string GoogleAnalitics_ExitButton 		= "Exit button";
	public const string GoogleAnalitics_PlayButton 		= "Play button";




	/// <summary>
	/// SIDE supplies the values PanelMovingParams stores for the side a panel shows from and the
	/// side it closes toward.
	/// </summary>
	public enum CHARACTERISTICS	{ HEALTH, SHELL, FREEZE, FIREBALL, POISON, LIGHT }
	public enum SIDE				{ LEFT, RIGHT, UP, DOWN}

	/// <summary>
	/// The float on the left turns each + into string concatenation, and whole-valued floats print
	/// without a decimal part, so the defaults give "4.2.5b".
	/// </summary>
	public static string GET_VERSION(){
		return VERSION_MAIN + "." + VERSION_MID + "." + VERSION_SMALL + VERSION_CHAR;
	}

	/// <summary>
	/// The parts are added rather than placed side by side. Month 3 and day 14 give 17, and so do
	/// month 4 and day 13; hour 9 and second 30 give 39, so the version reads "4.17.39b". Different
	/// moments can produce the same string.
	/// </summary>
	public static void SET_VERSION(){
		VERSION_MID = DateTime.Now.Month+DateTime.Now.Day;
		VERSION_SMALL = DateTime.Now.Hour+DateTime.Now.Second;
	}


	/// <summary>
	/// Every constant from here is plain text that other code passes around, so renaming a constant
	/// is harmless, but changing its value changes the text every user of that key sees or
	/// compares.
	/// </summary>
	public const string QUESTS			= "QUESTS";
	public const string STARS           = "STARS";
	public const string COUNT			= "COUNT";
	public const string COUNTING_START	= "COUNTSTART";
	public const string DATA			= "DATA";
	public const string DATA_FIRST		= "DATA_FIRST";
	public const string SCORE			= "SCORE";
	public const string COUNTING_SCORE	= "SCORESTART";
	public const string ACCURACY		= "ACCURACY";
	public const string ADS				= "ADS";

	public const string NOADS 			= "NOADS";

	public const string ENEMY_ID		= "ENEMY_ID";
	public const string MANA			= "MANA";
	public const string MAXIMUM			= "MAXIMUM";
	public const string MASSIVE 		= "MASSIVE";
	public const string MUSIC			= "MUSIC";
	public const string NOISLY			= "NOISLY";
	public const int GoldForUpgrade       = 100;
	
	public const string SIMPLE 			= "SIMPLE";
	
	public const string GOLD 			= "GOLD";
	
	public const string FREEZE 			= "FREEZE";
	public const string FIREBALL		= "FIREBALL";
	public const string POISON 			= "POISON";
	public const string LIGHT 			= "LIGHT";


	public const string UPGRADE 		= "UPGRADE";

	public const string LEVEL 			= "LEVEL";


	/// <summary>
	/// From here the names use mixed case. The Gold..., Active... and ...About groups come in
	/// parallel sets, one entry per achievement condition, so adding a condition means adding an
	/// entry to each set.
	/// </summary>
	public const string Levelid = "LevelID";
	public const string MaxFreeze = "MaxFreeze";
	public const string MaxFireball = "MaxFireball";
	public const string MaxPoison = "MaxPoison";
	public const string MaxLight = "MaxLight";
	public const string SpawnEnemyProbabilites = "SpawnEnemyProbabilites";
	public const string TimeForWin = "TimeForWin";
	public const string MoneyForWin = "MoneyForWin";
	public const string Ground = "Ground";
	public const string IntervalForSpawnEnemy = "IntervalForSpawnEnemy";
	public const string GoldForEventsWhitUpSpawnProbability = "GoldForEventsWhitUpSpawnProbability";
	public const string UpSpawnProbability = "UpSpawnProbabilityEvents";
	public const string GoldForEventsWhitSpawn = "GoldForEventsWhitSpawn";
	public const string IndexForEventsWhitSpawn = "IndexForEventsWhitSpawn";
	public const string CountForEventsWhitSpawn = "CountForEventsWhitSpawn";
	public const string MonstersMoneyPercent = "MonstersMoneyPercent";
	public const string MonstersHpPercent = "MonstersHpPercent";
	public const string GoldActiveAchivmentNoMissSpells = "GoldActiveAchivmentNoMissSpells";
	public const string GoldActiveAchivmentNoDamageOnLevel = "GoldActiveAchivmentNoDamageOnLevel";
	public const string GoldActiveAchivmentNoLose50Hp = "GoldActiveAchivmentNoLose50Hp";
	public const string GoldActiveAchivmentFreezeEnemyOnStack = "GoldActiveAchivmentFreezeEnemyOnStack";
	public const string GoldActiveAchivmentDamageEnemyOnStack = "GoldActiveAchivmentDamageEnemyOnStack";
	public const string GoldActiveAchivmentPoisonEnemyOnStack = "GoldActiveAchivmentPoisonEnemyOnStack";
	public const string GoldActiveNoUseFreeze = "GoldActiveNoUseFreeze";
	public const string GoldActiveNoUseFireball = "GoldActiveNoUseFireball";
	public const string GoldActiveNoUseLight = "GoldActiveNoUseLight";
	public const string GoldActiveNoUsePoison = "GoldActiveNoUsePoison";
	public const string ActiveAchivmentNoMissSpells = "ActiveAchivmentNoMissSpells";
	public const string ActiveAchivmentNoDamageOnLevel = "ActiveAchivmentNoDamageOnLevel";
	public const string ActiveAchivmentNoLose50Hp = "ActiveAchivmentNoLose50Hp";
	public const string ActiveAchivmentFreezeEnemyOnStack = "ActiveAchivmentFreezeEnemyOnStack";
	public const string ActiveAchivmentDamageEnemyOnStack = "ActiveAchivmentDamageEnemyOnStack";
	public const string ActiveAchivmentPoisonEnemyOnStack = "ActiveAchivmentPoisonEnemyOnStack";
	public const string ActiveNoUseFreeze = "ActiveNoUseFreeze";
	public const string ActiveNoUseFireball = "ActiveNoUseFireball";
	public const string ActiveNoUseLight = "ActiveNoUseLight";
	public const string ActiveNoUsePoison = "ActiveNoUsePoison";
	/// <summary>
	/// The ...About values are short readable phrases rather than key-like text, and
	/// ActiveAchivmentMissionCompleateAbout has no matching Active or Gold key.
	/// </summary>
	public const string ActiveAchivmentMissionCompleateAbout = "Finish level";
	public const string ActiveAchivmentNoMissSpellsAbout = "No miss spell";
	public const string ActiveAchivmentNoDamageOnLevelAbout = "Undamaged";
	public const string ActiveAchivmentNoLose50HpAbout = "50% health";
	public const string ActiveAchivmentFreezeEnemyOnStackAbout = "Massive frozen";
	public const string ActiveAchivmentDamageEnemyOnStackAbout = "Massive damage";
	public const string ActiveAchivmentPoisonEnemyOnStackAbout = "Massive poison";
	public const string ActiveNoUseFreezeAbout = "Without frozen";
	public const string ActiveNoUseFireballAbout = "Without fireball";
	public const string ActiveNoUseLightAbout = "Without lighting";
	public const string ActiveNoUsePoisonAbout = "Without poison";
	public const string CountForFreezeStackEnemy = "CountForFreezeStackEnemy";
	public const string CountForDamageStackEnemy = "CountForDamageStackEnemy";
	public const string CountForPoisonStackEnemy = "CountForPoisonStackEnemy";
	public const string StartingText = "StartingText";
	
	/// <summary>
	/// SocialController.Rate builds the store page address from this value.
	/// </summary>
	public const string PACKAGE_ID = "com.taldarex.wizardfireballdefense";
	
	
	
	/// <summary>
	/// SocialController passes these ids to Purchase and matches them against both
	/// product.AndroidId and result.product.id, so any changed value must still match the store's
	/// product ids.
	/// </summary>
	public const string INAPP_NOADS_ID = "wizardfireballdefense.noads";
	public const string INAPP_GOLDPACK_SMALL = "wizardfireballdefense.1goldpack";
	public const string INAPP_GOLDPACK_MIDDLE = "wizardfireballdefense.2goldpack";
	public const string INAPP_GOLDPACK_BIG = "wizardfireballdefense.3goldpack";
	
	/// <summary>
	/// The achievement ids are static readonly and are read when used, while the const ids below
	/// are copied into each calling assembly at compile time.
	/// </summary>
	public static readonly string  Achivment10Levels = "YOUR_ACHIEVEMENT_10_LEVELS_ID";
	public static readonly string  Achivment20Levels = "YOUR_ACHIEVEMENT_20_LEVELS_ID";
	public static readonly string  Achivment30Levels = "YOUR_ACHIEVEMENT_30_LEVELS_ID";
	public static readonly string  Achivment40Levels = "YOUR_ACHIEVEMENT_40_LEVELS_ID";
	public static readonly string  AchivmentFirstFail = "YOUR_ACHIEVEMENT_FIRST_FAIL_ID";
	public const string LEADERBOARD_SCORE_ID = "YOUR_LEADERBOARD_SCORE_ID";
	public const string LEADERBOARD_GOLD_ID = "YOUR_LEADERBOARD_GOLD_ID";

	
	public const string GAME_ID = "YOUR_GAME_ID";
	public const string MOPUB_INTERSTITIALADS_ID = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
	public const string MOPUB_VIDEOADS_ID = "YOUR_MOPUB_VIDEO_AD_UNIT_ID";
	public const string MOPUB_BANNERADS_ID = "YOUR_MOPUB_INTERSTITIAL_AD_UNIT_ID";
	/// <summary>
	/// SocialController.Start passes UNITY_VIDEO_ADS_ID_ANDROID to Advertisement.Initialize.
	/// </summary>
	public const string UNITY_VIDEO_ADS_ID_ANDROID = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
	public const string UNITY_VIDEO_ADS_ID_IOS = "YOUR_UNITY_ADS_IOS_GAME_ID";
	
	
}
