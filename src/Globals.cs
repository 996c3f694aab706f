/*
 * Holds game-wide tuning values and catalogs in static fields that any code can read without an
 * instance. Most values are fixed initializers. UpdateLocalization rebuilds the power-up and
 * clothing catalogs from Localization.instance strings and replaces the language-specific death
 * sound arrays. arrPowerUps and arrCloth stay null until UpdateLocalization has run, and
 * GetPowerUpByIntID scans arrPowerUps, so it needs that call to come first. Every field is public
 * and mutable, so a value written anywhere is seen everywhere.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Derives from MonoBehaviour but declares only static members, so its data and methods are used
/// without attaching it to any GameObject.
/// </summary>
public class Globals : MonoBehaviour 
{
	/*Global Public Variables*/
	public static int MAX_LEVELS = 20;
	public static int MAX_STAGES = 1;
	/// <summary>
	/// Ascending fractions, 0.33 then 0.66, ending at 1.0, the whole.
	/// </summary>
	public static float OneSkullPercent = 0.33f;
	public static float TwoSkullPercent = 0.66f;
	public static float ThreeSkullPercent = 1.0f;
	
	public static int MAX_LIFES = 5;
	/// <summary>
	/// TimeSpan(hours, minutes, seconds) makes LIFE_TIME three minutes, ASK_LIFE_TIME fifteen
	/// minutes, RELOAD_TIME ten minutes and TIMEOUT twenty seconds.
	/// </summary>
	public static TimeSpan LIFE_TIME = new TimeSpan(0,3,0);
	public static TimeSpan ASK_LIFE_TIME = new TimeSpan(0,15,0);
	public static TimeSpan RELOAD_TIME = new TimeSpan(0,10,0);
	public static TimeSpan TIMEOUT = new TimeSpan(0,0,20);
	
	public static float COIN_PITCH_RESET_TIME = 0.4f;
	
	/// <summary>
	/// Starts with the same clip names the English branch of UpdateLocalization assigns. English
	/// clips are therefore in place before the first call, and they stay if that call finds a
	/// language other than English or Portuguese.
	/// </summary>
	public static string[] arrDeathSoundsDeacaptation =
	{
		"gmDecapitation01_en",
		"gmDecapitation02_en",
		"gmDecapitation03_en"
	};
	
	public static string[] arrDeathNormal =
	{
		"gmDieNoobieDie01_en",
		"gmDieNoobieDie02_en",
		"gmDie01_en",
		"gmNeverGonnaLeave01_en",
		"gmNeverGonnaLeave02_en"
	};
	
	/// <summary>
	/// Unlike the death sound arrays, UpdateLocalization never replaces this one, so it is the same
	/// for every language.
	/// </summary>
	public static string[] arrJumpSounds = 
	{
		"jump01",
		"jump02",
		"jump03"
	};
	
	/// <summary>
	/// Combo10 to Combo60 take Lvl1 to Lvl6 in order, and the cycle restarts from Lvl1 at Combo70,
	/// Combo130 and Combo190.
	/// </summary>
	public static string Combo10Sound = "bonusOp1Lvl1";
	public static string Combo20Sound = "bonusOp1Lvl2";
	public static string Combo30Sound = "bonusOp1Lvl3";
	public static string Combo40Sound = "bonusOp1Lvl4";
	public static string Combo50Sound = "bonusOp1Lvl5";
	public static string Combo60Sound = "bonusOp1Lvl6";
	public static string Combo70Sound = "bonusOp1Lvl1";
	public static string Combo80Sound = "bonusOp1Lvl2";
	public static string Combo90Sound = "bonusOp1Lvl3";
	public static string Combo100Sound = "bonusOp1Lvl4";
	public static string Combo110Sound = "bonusOp1Lvl5";
	public static string Combo120Sound = "bonusOp1Lvl6";
	public static string Combo130Sound = "bonusOp1Lvl1";
	public static string Combo140Sound = "bonusOp1Lvl2";
	public static string Combo150Sound = "bonusOp1Lvl3";
	public static string Combo160Sound = "bonusOp1Lvl4";
	public static string Combo170Sound = "bonusOp1Lvl5";
	public static string Combo180Sound = "bonusOp1Lvl6";
	public static string Combo190Sound = "bonusOp1Lvl1";
	public static string Combo200Sound = "bonusOp1Lvl2";
	
	/// <summary>
	/// Has 20 entries, the same count as MAX_LEVELS. Index 19 is the last valid one, and any larger
	/// index throws IndexOutOfRangeException.
	/// </summary>
	public static int[] arrCoins = 
	{
		100,
		99,
		110,
		100,
		100,
		100,
		79,
		100,
		199,
		100,
		100,
		100,
		110,
		120,
		100,
		100,
		100,
		110,
		100,
		99
	};
	
	/*Global Objetcs*/
	public static List<PowerupInfo> arrPowerUps;
	/// <summary>
	/// Like arrPowerUps above, this is null until UpdateLocalization assigns a fresh list.
	/// </summary>
	public static List<Cloth> arrCloth;
	
	public static float SLOWMOTION_SCALE = 0.5f;
	public static float SLOWMOTION_DURATION = 10.0f;
	
	public static float MAGNETIC_DURATION = 15.0f;
	public static float MAGNETIC_SIZE = 5.0f;
	public static float MAGNETIC_SPEED = 0.15f;
	
	public static float SHIELD_DURATION = 15.0f;
	public static float SHIELD_AFTERHIT_DURATION = 1.0f;
	
	/// <summary>
	/// Must run after Localization.instance exists, and again after a language change. Every title
	/// and description is fetched here once and passed into the constructors, not looked up later.
	/// </summary>
	public static void UpdateLocalization()
	{
		//Update the Power up List
		List<PowerupInfo> tmpPowerUps = new List<PowerupInfo>();
		
		// The life pack is added first but given id 9, and ids 0 to 8 follow. List index and intID
		// therefore differ: arrPowerUps[0] has intID 9 and arrPowerUps[1] has intID 0.
		tmpPowerUps.Add(new PowerupInfo(9, "live_pack_10", PowerupInfo.Type.LIFE, Localization.instance.Get("buy_lifes_10"), 10000, 10, 10, Localization.instance.Get("buy_lifes_description"), "sprHeart", 10));
		
		// Within each tier the string id suffix equals the last argument, as in powerup_shield_5
		// with 5. The other three numbers scale with it: 1000, 5, 5 for one becomes 5000, 25, 25
		// for five and 15000, 75, 75 for fifteen.
		tmpPowerUps.Add(new PowerupInfo(0, "powerup_shield_1", PowerupInfo.Type.SHIELD, Localization.instance.Get("powerup_shield_x1_title"), 1000, 5, 5, Localization.instance.Get("powerup_shield_description"), "sprShield-active", 1));
		tmpPowerUps.Add(new PowerupInfo(1, "powerup_slow_1", PowerupInfo.Type.SLOW, Localization.instance.Get("powerup_slow_x1_title"), 1000, 5, 5, Localization.instance.Get("powerup_slow_description"), "sprCronometro-active", 1));
		tmpPowerUps.Add(new PowerupInfo(2, "powerup_magnetic_1", PowerupInfo.Type.MAGNETIC, Localization.instance.Get("powerup_magnetic_x1_title"), 1000, 5, 5, Localization.instance.Get("powerup_magnetic_description"), "sprMagnetic-active", 1));
		
		tmpPowerUps.Add(new PowerupInfo(3, "powerup_shield_5", PowerupInfo.Type.SHIELD, Localization.instance.Get("powerup_shield_x5_title"), 5000, 25, 25, Localization.instance.Get("powerup_shield_description"), "sprShield-active", 5));
		tmpPowerUps.Add(new PowerupInfo(4, "powerup_slow_5", PowerupInfo.Type.SLOW, Localization.instance.Get("powerup_slow_x5_title"), 5000, 25, 25, Localization.instance.Get("powerup_slow_description"), "sprCronometro-active", 5));
		tmpPowerUps.Add(new PowerupInfo(5, "powerup_magnetic_5", PowerupInfo.Type.MAGNETIC, Localization.instance.Get("powerup_magnetic_x5_title"), 5000, 25, 25, Localization.instance.Get("powerup_magnetic_description"), "sprMagnetic-active", 5));
		
		tmpPowerUps.Add(new PowerupInfo(6, "powerup_shield_15", PowerupInfo.Type.SHIELD, Localization.instance.Get("powerup_shield_x15_title"), 15000, 75, 75, Localization.instance.Get("powerup_shield_description"), "sprShield-active", 15));
		tmpPowerUps.Add(new PowerupInfo(7, "powerup_slow_15", PowerupInfo.Type.SLOW, Localization.instance.Get("powerup_slow_x15_title"), 15000, 75, 75, Localization.instance.Get("powerup_slow_description"), "sprCronometro-active", 15));
		tmpPowerUps.Add(new PowerupInfo(8, "powerup_magnetic_15", PowerupInfo.Type.MAGNETIC, Localization.instance.Get("powerup_magnetic_x15_title"), 15000, 75, 75, Localization.instance.Get("powerup_magnetic_description"), "sprMagnetic-active", 15));
		
		// The list is assigned only once complete, replacing the reference rather than editing the
		// old list. Code that kept the previous list keeps its previous strings.
		arrPowerUps = tmpPowerUps;
		
		//Update the Cloth List
		List<Cloth> tmpCloths = new List<Cloth>();
		
		// Only these first three entries, one each for UPPER, FOOT and LOWER, pass the trailing
		// true. Every later entry uses the constructor form without it.
		tmpCloths.Add(new Cloth(Cloth.Slot.UPPER, "000_upper", Localization.instance.Get("default_shirt_title"), 1000, 5, 5, Localization.instance.Get("default_shirt_description"), "sprDefaultUpper", true));
		tmpCloths.Add(new Cloth(Cloth.Slot.FOOT, "000_foot", Localization.instance.Get("default_shoes_title"), 1000, 5, 5, Localization.instance.Get("default_shoes_description"), "sprDefaultFoot", true));
		tmpCloths.Add(new Cloth(Cloth.Slot.LOWER, "000_lower", Localization.instance.Get("default_pants_title"), 1000, 5, 5, Localization.instance.Get("default_pants_description"), "sprDefaultLower", true));
		
		// Ids share a three-digit prefix per set and end with the slot, and no set repeats a slot.
		// For example, set 005 has 005_lower, 005_foot, 005_upper, 005_head and 005_hand.
		tmpCloths.Add(new Cloth(Cloth.Slot.HANDS, "001_hand", Localization.instance.Get("eletric_guitar_title"), 1000, 5, 5, Localization.instance.Get("eletric_guitar_description"), "sprGuitarHand"));
		tmpCloths.Add(new Cloth(Cloth.Slot.BACK, "002_back", Localization.instance.Get("backpack_title"), 1000, 5, 5, Localization.instance.Get("backpack_description"), "sprBagBack"));
		tmpCloths.Add(new Cloth(Cloth.Slot.LOWER, "003_lower", Localization.instance.Get("duck_floater_title"), 1000, 5, 5, Localization.instance.Get("duck_floater_description"), "sprDuckLower"));
		tmpCloths.Add(new Cloth(Cloth.Slot.HEAD, "004_head", Localization.instance.Get("horse_head_title"), 1000, 5, 5, Localization.instance.Get("horse_head_description"), "sprHorseHead"));
		
		tmpCloths.Add(new Cloth(Cloth.Slot.LOWER, "005_lower", Localization.instance.Get("mario_pants_title"), 1000, 5, 5, Localization.instance.Get("mario_pants_description"), "sprFatarioLower"));
		tmpCloths.Add(new Cloth(Cloth.Slot.FOOT, "005_foot", Localization.instance.Get("mario_shoes_title"), 1000, 5, 5, Localization.instance.Get("mario_shoes_description"), "sprFatarioFoot"));
		tmpCloths.Add(new Cloth(Cloth.Slot.UPPER, "005_upper", Localization.instance.Get("mario_shirt_title"), 1000, 5, 5, Localization.instance.Get("marios_shirt_description"), "sprFatarioUpper"));
		tmpCloths.Add(new Cloth(Cloth.Slot.HEAD, "005_head", Localization.instance.Get("mario_hat_title"), 1000, 5, 5, Localization.instance.Get("marios_hat_description"), "sprFatarioHead"));
		tmpCloths.Add(new Cloth(Cloth.Slot.HANDS, "005_hand", Localization.instance.Get("mario_gloves_title"), 1000, 5, 5, Localization.instance.Get("marios_gloves_description"), "sprFatarioHand"));
		
		tmpCloths.Add(new Cloth(Cloth.Slot.LOWER, "006_lower", Localization.instance.Get("dancer_skirt_title"), 1000, 5, 5, Localization.instance.Get("dancer_skirt_description"), "sprDancerLower"));
		tmpCloths.Add(new Cloth(Cloth.Slot.FOOT, "006_foot", Localization.instance.Get("dancer_shoes_title"), 1000, 5, 5, Localization.instance.Get("dancer_shoes_description"), "sprDancerFoot"));
		tmpCloths.Add(new Cloth(Cloth.Slot.UPPER, "006_upper", Localization.instance.Get("dancer_shirt_title"), 1000, 5, 5, Localization.instance.Get("dancer_shirt_description"), "sprDancerUpper"));
		tmpCloths.Add(new Cloth(Cloth.Slot.HEAD, "006_head", Localization.instance.Get("dancer_hat_title"), 1000, 5, 5, Localization.instance.Get("dancer_hat_description"), "sprDancerHead"));
		
		tmpCloths.Add(new Cloth(Cloth.Slot.LOWER, "007_lower", Localization.instance.Get("succubus_skirt_title"), 1000, 5, 5, Localization.instance.Get("succubus_skirt_description"), "sprSuccubusLower"));
		tmpCloths.Add(new Cloth(Cloth.Slot.FOOT, "007_foot", Localization.instance.Get("succubus_paws_title"), 1000, 5, 5, Localization.instance.Get("succubus_paws_description"), "sprSuccubusFeet"));
		tmpCloths.Add(new Cloth(Cloth.Slot.UPPER, "007_upper", Localization.instance.Get("succubus_top_title"), 1000, 5, 5, Localization.instance.Get("succubus_top_description"), "sprSuccubusUpper"));
		tmpCloths.Add(new Cloth(Cloth.Slot.HANDS, "007_hand", Localization.instance.Get("succubus_whip_title"), 1000, 5, 5, Localization.instance.Get("succubus_whip_description"), "sprSuccubusHands"));
		tmpCloths.Add(new Cloth(Cloth.Slot.HEAD, "007_head", Localization.instance.Get("succubus_horns_title"), 1000, 5, 5, Localization.instance.Get("succubus_horns_description"), "sprSuccubusHead"));
		tmpCloths.Add(new Cloth(Cloth.Slot.BACK, "007_back", Localization.instance.Get("succubus_wings_title"), 1000, 5, 5, Localization.instance.Get("succubus_wings_description"), "sprSuccubusBack"));
		
		tmpCloths.Add(new Cloth(Cloth.Slot.LOWER, "008_lower", Localization.instance.Get("templar_pants_title"), 1000, 5, 5, Localization.instance.Get("templar_pants_description"), "sprTemplarLower"));
		tmpCloths.Add(new Cloth(Cloth.Slot.FOOT, "008_foot", Localization.instance.Get("templar_shoes_title"), 1000, 5, 5, Localization.instance.Get("templar_shoes_description"), "sprTemplarFoot"));
		tmpCloths.Add(new Cloth(Cloth.Slot.UPPER, "008_upper", Localization.instance.Get("templar_armor_title"), 1000, 5, 5, Localization.instance.Get("templar_armor_description"), "sprTemplarUpper"));
		tmpCloths.Add(new Cloth(Cloth.Slot.HEAD, "008_head", Localization.instance.Get("templar_helmet_title"), 1000, 5, 5, Localization.instance.Get("templar_helmet_description"), "sprTemplarHead"));
		tmpCloths.Add(new Cloth(Cloth.Slot.HANDS, "008_hand", Localization.instance.Get("templar_gloves_title"), 1000, 5, 5, Localization.instance.Get("templar_gloves_description"), "sprTemplarHand"));
		
		//hair
		tmpCloths.Add(new Cloth(Cloth.Slot.HEAD, "009_head", Localization.instance.Get("blackpower_title"), 1000, 5, 5, Localization.instance.Get("blackpower_description"), "sprBlackpowerHead"));
		
		tmpCloths.Add(new Cloth(Cloth.Slot.LOWER, "010_lower", Localization.instance.Get("astronaut_pants_title"), 1000, 5, 5, Localization.instance.Get("astronaut_pants_description"), "sprAstronautLower"));
		tmpCloths.Add(new Cloth(Cloth.Slot.FOOT, "010_foot", Localization.instance.Get("astronaut_shoes_title"), 1000, 5, 5, Localization.instance.Get("astronaut_shoes_description"), "sprAstronautFoot"));
		tmpCloths.Add(new Cloth(Cloth.Slot.UPPER, "010_upper", Localization.instance.Get("astronaut_shirt_title"), 1000, 5, 5, Localization.instance.Get("astronaut_shirt_description"), "sprAstronautUpper"));
		tmpCloths.Add(new Cloth(Cloth.Slot.HANDS, "010_hand", Localization.instance.Get("astronaut_gloves_title"), 1000, 5, 5, Localization.instance.Get("astronaut_gloves_description"), "sprAstronautHand"));
		tmpCloths.Add(new Cloth(Cloth.Slot.HEAD, "010_head", Localization.instance.Get("astronaut_head_title"), 1000, 5, 5, Localization.instance.Get("astronaut_head_description"), "sprAstronautHead"));
		tmpCloths.Add(new Cloth(Cloth.Slot.BACK, "010_back", Localization.instance.Get("astronaut_back_title"), 1000, 5, 5, Localization.instance.Get("astronaut_back_description"), "sprAstronautBack"));
		
		// Replaced in one step once all 34 entries exist, the same way as arrPowerUps.
		arrCloth = tmpCloths; 
		
		// Compares currentLanguage by exact string. Any other value, including different casing,
		// leaves both death arrays as they were, so switching from Portuguese to an unlisted
		// language keeps the Portuguese clips.
		if(Localization.instance.currentLanguage == "English")
		{
			arrDeathSoundsDeacaptation = new string[]
			{
				"gmDecapitation01_en",
				"gmDecapitation02_en",
				"gmDecapitation03_en"
			};	
			
			arrDeathNormal = new string[]
			{
				"gmDieNoobieDie01_en",
				"gmDieNoobieDie02_en",
				"gmDie01_en",
				"gmNeverGonnaLeave01_en",
				"gmNeverGonnaLeave02_en"
			};
		}
		else if(Localization.instance.currentLanguage == "Portuguese")
		{
			// The Portuguese arrays hold 6 and 10 entries against 3 and 5 for English. Any index
			// into them must stay below the current array's Length, which changes with the
			// language.
			arrDeathSoundsDeacaptation = new string[]
			{
				"gmDecapitation01_pt",
				"gmDecapitation02_pt",
				
				"gmSilvioRolandoACabeca01",
				"gmSilvioRolandoACabeca02",
				"gmSilvioRolandoACabeca03",
				"gmSilvioRolandoACabeca04"
			};	
			
			arrDeathNormal = new string[]
			{
				"gmDieNoobieDie01_pt",
				"gmDieNoobieDie02_pt",
				
				"gmSilvioMorreNobie01",
				"gmSilvioMorreNobie02",
				"gmSilvioMorreNobie03",
				"gmSilvioMorreNobie04",
				"gmSilvioMorreNobie05",
				
				"gmNeverGonnaLeave01_pt",
				"gmNeverGonnaLeave02_pt",
				"gmNeverGonnaLeave03_pt"
			};
		}
	}
	
	/// <summary>
	/// Linear scan that returns the first entry whose intID equals pID, or null when none matches.
	/// With the catalog built above, ids 0 to 9 each match one entry and 10 returns null. Throws
	/// NullReferenceException if called before UpdateLocalization has set arrPowerUps, because
	/// foreach cannot enumerate a null list.
	/// </summary>
	public static PowerupInfo GetPowerUpByIntID(int pID)
	{
		foreach(PowerupInfo info in arrPowerUps)
		{
			if(info.intID == pID )
			{
				return info;
			}
		}
		return null;
	}
}
