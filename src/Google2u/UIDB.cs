/*
 * Holds the table of interface texts, each a row with eleven language columns, some of them
 * composite-format templates with numbered placeholders. UIDBRow stores one row's strings and
 * serves them by column name or number. UIDB builds all 119 rows once in its private constructor,
 * in the same order as its rowIds enum, so a key's integer value is its index in Rows. Callers
 * reach the single instance through Instance, resolve a key by enum value or by name, and then
 * read a column. Name lookups that fail log an error and return null.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Web;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;


namespace Google2u {
/// <summary>
/// One interface text in eleven languages. Each value is trimmed on construction and can be read by
/// column name, by column number 0–10 or through the indexer. Any column name or number that does
/// not match gives an empty string.
/// </summary>
[Serializable]
public class UIDBRow : IGoogle2uRow
{
	/// <summary>
	/// Column 0. The fields from here to _Manglish (column 10) must stay in the same order as the
	/// cases in GetStringDataByIndex and the blocks in ToString.
	/// </summary>
	public string _English;
	public string _Japanese;
	public string _German;
	public string _Spanish;
	public string _Chinese;
	public string _Italian;
	public string _French;
	public string _Korean;
	public string _Portuguese;
	public string _Russian;
	public string _Manglish;
	
	/// <summary>
	/// The first parameter is the row key and the rest are the texts in column order. Each text is
	/// trimmed, so "  Play " becomes "Play", and a null text throws NullReferenceException from
	/// Trim. Trimming touches only the ends of a string, so an inner backslash-and-n pair or a
	/// placeholder such as {0} stays as written.
	/// </summary>
	public UIDBRow(string __ID, string __English, string __Japanese, string __German, string __Spanish, string __Chinese, string __Italian, string __French, string __Korean, string __Portuguese, string __Russian, string __Manglish )
	{
		_English= __English.Trim();
		_Japanese= __Japanese.Trim();
		_German= __German.Trim();
		_Spanish= __Spanish.Trim();
		_Chinese= __Chinese.Trim();
		_Italian= __Italian.Trim();
		_French= __French.Trim();
		_Korean= __Korean.Trim();
		_Portuguese= __Portuguese.Trim();
		_Russian= __Russian.Trim();
		_Manglish= __Manglish.Trim();
	}
	
	/// <summary>
	/// Always 11, the number of language fields and of index cases. It does not change with how
	/// many columns hold distinct text.
	/// </summary>
	public int Length
	{
		get{ return 11; }
	}
	
	/// <summary>
	/// Read-only. row[0] is the English text and row[10] the Manglish text; any number outside 0–10
	/// gives string.Empty through GetStringDataByIndex.
	/// </summary>
	public string this[int i]
	{
		get { return GetStringDataByIndex(i); }
	}
	
	/// <summary>
	/// Exact, case-sensitive match on the column name: "Korean" returns _Korean, while "korean", an
	/// unknown name or null leave ret empty. A misspelt column name therefore looks the same as an
	/// empty text.
	/// </summary>
	public string GetStringData(string colID)
	{
		string ret = string.Empty;
		
		switch(colID)
		{
			case ("English"): ret = _English.ToString(); break;
			case ("Japanese"): ret = _Japanese.ToString(); break;
			case ("German"): ret = _German.ToString(); break;
			case ("Spanish"): ret = _Spanish.ToString(); break;
			case ("Chinese"): ret = _Chinese.ToString(); break;
			case ("Italian"): ret = _Italian.ToString(); break;
			case ("French"): ret = _French.ToString(); break;
			case ("Korean"): ret = _Korean.ToString(); break;
			case ("Portuguese"): ret = _Portuguese.ToString(); break;
			case ("Russian"): ret = _Russian.ToString(); break;
			case ("Manglish"): ret = _Manglish.ToString(); break;
		}
				
		return ret;
	}

	/// <summary>
	/// Maps 0–10 to the fields in declaration order, so 7 gives _Korean; negative or larger numbers
	/// return string.Empty. Calling ToString on a field set to null after construction throws
	/// NullReferenceException.
	/// </summary>
	public string GetStringDataByIndex(int index)
	{
		string ret = string.Empty;
		
		switch(index)
		{
			case (0): ret = _English.ToString(); break;
			case (1): ret = _Japanese.ToString(); break;
			case (2): ret = _German.ToString(); break;
			case (3): ret = _Spanish.ToString(); break;
			case (4): ret = _Chinese.ToString(); break;
			case (5): ret = _Italian.ToString(); break;
			case (6): ret = _French.ToString(); break;
			case (7): ret = _Korean.ToString(); break;
			case (8): ret = _Portuguese.ToString(); break;
			case (9): ret = _Russian.ToString(); break;
			case (10): ret = _Manglish.ToString(); break;
		}
		
		return ret;
	}
		
	// little convenience thing
	public override string ToString()
	{
		// Concatenates "{Language : text} " for all eleven columns in field order, so the output
		// ends with a space.
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		sb.Append ("{English : " + _English.ToString() + "} ");
		sb.Append ("{Japanese : " + _Japanese.ToString() + "} ");
		sb.Append ("{German : " + _German.ToString() + "} ");
		sb.Append ("{Spanish : " + _Spanish.ToString() + "} ");
		sb.Append ("{Chinese : " + _Chinese.ToString() + "} ");
		sb.Append ("{Italian : " + _Italian.ToString() + "} ");
		sb.Append ("{French : " + _French.ToString() + "} ");
		sb.Append ("{Korean : " + _Korean.ToString() + "} ");
		sb.Append ("{Portuguese : " + _Portuguese.ToString() + "} ");
		sb.Append ("{Russian : " + _Russian.ToString() + "} ");
		sb.Append ("{Manglish : " + _Manglish.ToString() + "} ");
		return sb.ToString ();
	}
}

/// <summary>
/// Sealed singleton holding every interface text. The private constructor makes Instance the only
/// way in.
/// </summary>
public sealed class UIDB : IGoogle2uDB
{
	
	/// <summary>
	/// 119 keys in the same order as rowIds and the Add calls, so rowNames[i], (rowIds)i and
	/// Rows[i] describe the same entry. For example, rowNames[103] is "None". Lookups do not search
	/// this array; they parse rowIds.
	/// </summary>
	public string[] rowNames = new string[] {
		"AdsRemaining",
		"Assign",
		"Busy",
		"BuyCardsTo",
		"BuyToUnlock",
		"CannotGoBackTutorial",
		"CardRefresh",
		"ChallengeLevel",
		"Chapter",
		"ClaimFreeChest",
		"ClaimNow",
		"Collection",
		"ComingSoon",
		"Common",
		"Completed",
		"ContributionInfo",
		"Damage",
		"Day",
		"Defeated",
		"Delivery",
		"DevGiftSorry",
		"DevGiftThanks",
		"Domination",
		"EXP",
		"Easy",
		"EndlessMode",
		"Energy",
		"Epic",
		"Episode",
		"EventEnd",
		"EventEnded",
		"ExitGame",
		"ExitGameDescription",
		"FreeChestTimer",
		"FreeCoins",
		"Hard",
		"HexCoins",
		"HexCrystals",
		"InAppCoin0",
		"InAppCoin1",
		"InAppCoin2",
		"InAppCrystal0",
		"InAppCrystal1",
		"InAppCrystal2",
		"InAppCrystal3",
		"InAppCrystal4",
		"InAppCrystal5",
		"InternetOffline",
		"ItemsLeft",
		"Legendary",
		"Level",
		"LevelInfoDetails",
		"LevelInfoDetailsMaxed",
		"LevelRequired",
		"LevelUp",
		"Locked",
		"MailboxItem",
		"MaxEnergy",
		"Maxed",
		"Mission",
		"MissionControl",
		"MysteryBoxInfo",
		"NewItems",
		"NewMission",
		"NextEvent",
		"NoNews",
		"NoThanks",
		"Normal",
		"OnMission",
		"Online",
		"OpenChestToUnlock",
		"Play",
		"PodBankInfo",
		"Prize01",
		"Prize02",
		"Prize03",
		"Prize04",
		"Prize05",
		"Prize06",
		"Prize07",
		"Prize08",
		"Prize09",
		"Rare",
		"ResetData",
		"SavingGame",
		"Select",
		"Selected",
		"ShiftyShopInfo",
		"SpecialEvent",
		"SpecialOfferTime",
		"TaskRefresh",
		"TechBoom",
		"TechHeal",
		"TechInfo",
		"TechInfoDetails",
		"TechPlasma",
		"Undiscovered",
		"Unknown",
		"UpdateNow",
		"WaitAMoment",
		"ZiggeeBundle",
		"VickyBundle",
		"DukeBundle",
		"None",
		"NoRed",
		"NoGreen",
		"NoBlue",
		"NoYellow",
		"NoPurple",
		"NoPuff",
		"NoAnimal",
		"NoOddity",
		"NoRobot",
		"RandomPod",
		"NoPlasma",
		"NoSupers",
		"NoAbilities",
		"NoArtifact",
		"DecayZone"};
	
	/// <summary>
	/// Filled once by the constructor; lookups read Rows[(int)key]. Adding, removing or reordering
	/// entries in this public list changes what every later key returns.
	/// </summary>
	public List<UIDBRow> Rows = new List<UIDBRow>();
	
	#region singleton code
	/// <summary>
	/// The first read runs the holder's type initializer, which calls the private constructor and
	/// builds all 119 rows. Every later read returns that same object.
	/// </summary>
	public static UIDB Instance
	{
		get { return NestedUIDB.instance; }
	}
	/// <summary>
	/// Holder class whose static readonly field the runtime initializes once, on first access.
	/// Creation is lazy and needs no locks in this code, even when several threads read Instance
	/// first at once.
	/// </summary>
	private class NestedUIDB
	{
		/// <summary>
		/// Because of this constructor, the holder's field is initialized when the holder is first
		/// used, that is, on the first read of Instance.
		/// </summary>
		static NestedUIDB() { }
		// explicit static constructor to tell C# compiler
		// not to mark type as beforefieldinit.
		internal static readonly UIDB instance = new UIDB();
	}
	#endregion

	/// <summary>
	/// Adds rows in rowIds order, so each call's position is the value that finds it. For example,
	/// the thirtieth call (EventEnd) sits at index 29, which is (int)rowIds.EventEnd. Inserting a
	/// row in the middle here without the same change in rowIds and rowNames shifts every later key
	/// onto the wrong text.
	/// </summary>
	private UIDB()
	{
		// One placeholder: string.Format with 3 yields "Ads remaining: 3".
		Rows.Add(new UIDBRow("AdsRemaining" , "Ads remaining: {0}" , "Ads remaining: {0}" , "Ads remaining: {0}" , "Ads remaining: {0}" , "Ads remaining: {0}" , "Ads remaining: {0}" , "Ads remaining: {0}" , "Ads remaining: {0}" , "Ads remaining: {0}" , "Ads remaining: {0}" , "Ads remaining: {0}"));
		Rows.Add(new UIDBRow("Assign" , "Assign" , "Assign" , "Assign" , "Assign" , "Assign" , "Assign" , "Assign" , "Assign" , "Assign" , "Assign" , "Assign"));
		Rows.Add(new UIDBRow("Busy" , "Busy" , "Busy" , "Busy" , "Busy" , "Busy" , "Busy" , "Busy" , "Busy" , "Busy" , "Busy" , "Busy"));
		Rows.Add(new UIDBRow("BuyCardsTo" , "Buy cards to unlock new heroes." , "Buy cards to unlock new heroes." , "Buy cards to unlock new heroes." , "Buy cards to unlock new heroes." , "Buy cards to unlock new heroes." , "Buy cards to unlock new heroes." , "Buy cards to unlock new heroes." , "Buy cards to unlock new heroes." , "Buy cards to unlock new heroes." , "Buy cards to unlock new heroes." , "Buy cards to unlock new heroes."));
		Rows.Add(new UIDBRow("BuyToUnlock" , "Buy to unlock" , "Buy to unlock" , "Buy to unlock" , "Buy to unlock" , "Buy to unlock" , "Buy to unlock" , "Buy to unlock" , "Buy to unlock" , "Buy to unlock" , "Buy to unlock" , "Buy to unlock"));
		Rows.Add(new UIDBRow("CannotGoBackTutorial" , "You cannot go back during the tutorial" , "You cannot go back during the tutorial" , "You cannot go back during the tutorial" , "You cannot go back during the tutorial" , "You cannot go back during the tutorial" , "You cannot go back during the tutorial" , "You cannot go back during the tutorial" , "You cannot go back during the tutorial" , "You cannot go back during the tutorial" , "You cannot go back during the tutorial" , "You cannot go back during the tutorial"));
		// {0} takes whatever value is supplied. For example, string.Format with "2h" gives "New
		// cards in 2h".
		Rows.Add(new UIDBRow("CardRefresh" , "New cards in {0}" , "New cards in {0}" , "New cards in {0}" , "New cards in {0}" , "New cards in {0}" , "New cards in {0}" , "New cards in {0}" , "New cards in {0}" , "New cards in {0}" , "New cards in {0}" , "New cards in {0}"));
		Rows.Add(new UIDBRow("ChallengeLevel" , "Challenge" , "Challenge" , "Challenge" , "Challenge" , "Challenge" , "Challenge" , "Challenge" , "Challenge" , "Challenge" , "Challenge" , "Challenge"));
		Rows.Add(new UIDBRow("Chapter" , "Chapter" , "Chapter" , "Chapter" , "Chapter" , "Chapter" , "Chapter" , "Chapter" , "Chapter" , "Chapter" , "Chapter" , "Chapter"));
		Rows.Add(new UIDBRow("ClaimFreeChest" , "Claim free chest" , "Claim free chest" , "Claim free chest" , "Claim free chest" , "Claim free chest" , "Claim free chest" , "Claim free chest" , "Claim free chest" , "Claim free chest" , "Claim free chest" , "Claim free chest"));
		Rows.Add(new UIDBRow("ClaimNow" , "Claim now" , "Claim now" , "Claim now" , "Claim now" , "Claim now" , "Claim now" , "Claim now" , "Claim now" , "Claim now" , "Claim now" , "Claim now"));
		Rows.Add(new UIDBRow("Collection" , "Collection" , "Collection" , "Collection" , "Collection" , "Collection" , "Collection" , "Collection" , "Collection" , "Collection" , "Collection" , "Collection"));
		Rows.Add(new UIDBRow("ComingSoon" , "Coming soon" , "Coming soon" , "Coming soon" , "Coming soon" , "Coming soon" , "Coming soon" , "Coming soon" , "Coming soon" , "Coming soon" , "Coming soon" , "Coming soon"));
		Rows.Add(new UIDBRow("Common" , "Common" , "Common" , "Common" , "Common" , "Common" , "Common" , "Common" , "Common" , "Common" , "Common" , "Common"));
		Rows.Add(new UIDBRow("Completed" , "Completed" , "Completed" , "Completed" , "Completed" , "Completed" , "Completed" , "Completed" , "Completed" , "Completed" , "Completed" , "Completed"));
		Rows.Add(new UIDBRow("ContributionInfo" , "Your contribution to the event:" , "Your contribution to the event:" , "Your contribution to the event:" , "Your contribution to the event:" , "Your contribution to the event:" , "Your contribution to the event:" , "Your contribution to the event:" , "Your contribution to the event:" , "Your contribution to the event:" , "Your contribution to the event:" , "Your contribution to the event:"));
		Rows.Add(new UIDBRow("Damage" , "Damage" , "Damage" , "Damage" , "Damage" , "Damage" , "Damage" , "Damage" , "Damage" , "Damage" , "Damage" , "Damage"));
		// Index 17. Formatting with 7 gives "Day 7".
		Rows.Add(new UIDBRow("Day" , "Day {0}" , "Day {0}" , "Day {0}" , "Day {0}" , "Day {0}" , "Day {0}" , "Day {0}" , "Day {0}" , "Day {0}" , "Day {0}" , "Day {0}"));
		Rows.Add(new UIDBRow("Defeated" , "Defeated" , "Defeated" , "Defeated" , "Defeated" , "Defeated" , "Defeated" , "Defeated" , "Defeated" , "Defeated" , "Defeated" , "Defeated"));
		Rows.Add(new UIDBRow("Delivery" , "Your delivery is in the mailbox." , "Your delivery is in the mailbox." , "Your delivery is in the mailbox." , "Your delivery is in the mailbox." , "Your delivery is in the mailbox." , "Your delivery is in the mailbox." , "Your delivery is in the mailbox." , "Your delivery is in the mailbox." , "Your delivery is in the mailbox." , "Your delivery is in the mailbox." , "Your delivery is in the mailbox."));
		Rows.Add(new UIDBRow("DevGiftSorry" , "A gift from the team to say sorry." , "A gift from the team to say sorry." , "A gift from the team to say sorry." , "A gift from the team to say sorry." , "A gift from the team to say sorry." , "A gift from the team to say sorry." , "A gift from the team to say sorry." , "A gift from the team to say sorry." , "A gift from the team to say sorry." , "A gift from the team to say sorry." , "A gift from the team to say sorry."));
		Rows.Add(new UIDBRow("DevGiftThanks" , "A gift from the team to say thanks." , "A gift from the team to say thanks." , "A gift from the team to say thanks." , "A gift from the team to say thanks." , "A gift from the team to say thanks." , "A gift from the team to say thanks." , "A gift from the team to say thanks." , "A gift from the team to say thanks." , "A gift from the team to say thanks." , "A gift from the team to say thanks." , "A gift from the team to say thanks."));
		Rows.Add(new UIDBRow("Domination" , "Domination" , "Domination" , "Domination" , "Domination" , "Domination" , "Domination" , "Domination" , "Domination" , "Domination" , "Domination" , "Domination"));
		Rows.Add(new UIDBRow("EXP" , "EXP" , "EXP" , "EXP" , "EXP" , "EXP" , "EXP" , "EXP" , "EXP" , "EXP" , "EXP" , "EXP"));
		Rows.Add(new UIDBRow("Easy" , "Easy" , "Easy" , "Easy" , "Easy" , "Easy" , "Easy" , "Easy" , "Easy" , "Easy" , "Easy" , "Easy"));
		Rows.Add(new UIDBRow("EndlessMode" , "Endless mode" , "Endless mode" , "Endless mode" , "Endless mode" , "Endless mode" , "Endless mode" , "Endless mode" , "Endless mode" , "Endless mode" , "Endless mode" , "Endless mode"));
		Rows.Add(new UIDBRow("Energy" , "Energy" , "Energy" , "Energy" , "Energy" , "Energy" , "Energy" , "Energy" , "Energy" , "Energy" , "Energy" , "Energy"));
		Rows.Add(new UIDBRow("Epic" , "Epic" , "Epic" , "Epic" , "Epic" , "Epic" , "Epic" , "Epic" , "Epic" , "Epic" , "Epic" , "Epic"));
		Rows.Add(new UIDBRow("Episode" , "Episode" , "Episode" , "Episode" , "Episode" , "Episode" , "Episode" , "Episode" , "Episode" , "Episode" , "Episode" , "Episode"));
		// Four placeholders for days, hours, minutes and seconds in that order: string.Format with
		// 1, 5, 30, 0 gives "Event ends in 1d 5h 30m 0s". All four values are required, because a
		// placeholder index beyond the supplied arguments makes string.Format throw
		// FormatException.
		Rows.Add(new UIDBRow("EventEnd" , "Event ends in {0}d {1}h {2}m {3}s" , "Event ends in {0}d {1}h {2}m {3}s" , "Event ends in {0}d {1}h {2}m {3}s" , "Event ends in {0}d {1}h {2}m {3}s" , "Event ends in {0}d {1}h {2}m {3}s" , "Event ends in {0}d {1}h {2}m {3}s" , "Event ends in {0}d {1}h {2}m {3}s" , "Event ends in {0}d {1}h {2}m {3}s" , "Event ends in {0}d {1}h {2}m {3}s" , "Event ends in {0}d {1}h {2}m {3}s" , "Event ends in {0}d {1}h {2}m {3}s"));
		Rows.Add(new UIDBRow("EventEnded" , "Event ended" , "Event ended" , "Event ended" , "Event ended" , "Event ended" , "Event ended" , "Event ended" , "Event ended" , "Event ended" , "Event ended" , "Event ended"));
		Rows.Add(new UIDBRow("ExitGame" , "Exit game" , "Exit game" , "Exit game" , "Exit game" , "Exit game" , "Exit game" , "Exit game" , "Exit game" , "Exit game" , "Exit game" , "Exit game"));
		Rows.Add(new UIDBRow("ExitGameDescription" , "Do you want to exit the game?" , "Do you want to exit the game?" , "Do you want to exit the game?" , "Do you want to exit the game?" , "Do you want to exit the game?" , "Do you want to exit the game?" , "Do you want to exit the game?" , "Do you want to exit the game?" , "Do you want to exit the game?" , "Do you want to exit the game?" , "Do you want to exit the game?"));
		// The literal "\\n" stores a backslash followed by the letter n, not a line break. Unless
		// those two characters are converted later, the formatted text shows them as they are, for
		// example "Free chest in\n5m".
		Rows.Add(new UIDBRow("FreeChestTimer" , "Free chest in\\n{0}" , "Free chest in\\n{0}" , "Free chest in\\n{0}" , "Free chest in\\n{0}" , "Free chest in\\n{0}" , "Free chest in\\n{0}" , "Free chest in\\n{0}" , "Free chest in\\n{0}" , "Free chest in\\n{0}" , "Free chest in\\n{0}" , "Free chest in\\n{0}"));
		Rows.Add(new UIDBRow("FreeCoins" , "Free coins" , "Free coins" , "Free coins" , "Free coins" , "Free coins" , "Free coins" , "Free coins" , "Free coins" , "Free coins" , "Free coins" , "Free coins"));
		Rows.Add(new UIDBRow("Hard" , "Hard" , "Hard" , "Hard" , "Hard" , "Hard" , "Hard" , "Hard" , "Hard" , "Hard" , "Hard" , "Hard"));
		Rows.Add(new UIDBRow("HexCoins" , "Hex Coins" , "Hex Coins" , "Hex Coins" , "Hex Coins" , "Hex Coins" , "Hex Coins" , "Hex Coins" , "Hex Coins" , "Hex Coins" , "Hex Coins" , "Hex Coins"));
		Rows.Add(new UIDBRow("HexCrystals" , "Hex Crystals" , "Hex Crystals" , "Hex Crystals" , "Hex Crystals" , "Hex Crystals" , "Hex Crystals" , "Hex Crystals" , "Hex Crystals" , "Hex Crystals" , "Hex Crystals" , "Hex Crystals"));
		Rows.Add(new UIDBRow("InAppCoin0" , "Pile of coins" , "Pile of coins" , "Pile of coins" , "Pile of coins" , "Pile of coins" , "Pile of coins" , "Pile of coins" , "Pile of coins" , "Pile of coins" , "Pile of coins" , "Pile of coins"));
		Rows.Add(new UIDBRow("InAppCoin1" , "Bag of coins" , "Bag of coins" , "Bag of coins" , "Bag of coins" , "Bag of coins" , "Bag of coins" , "Bag of coins" , "Bag of coins" , "Bag of coins" , "Bag of coins" , "Bag of coins"));
		Rows.Add(new UIDBRow("InAppCoin2" , "Chest of coins" , "Chest of coins" , "Chest of coins" , "Chest of coins" , "Chest of coins" , "Chest of coins" , "Chest of coins" , "Chest of coins" , "Chest of coins" , "Chest of coins" , "Chest of coins"));
		Rows.Add(new UIDBRow("InAppCrystal0" , "Handful of crystals" , "Handful of crystals" , "Handful of crystals" , "Handful of crystals" , "Handful of crystals" , "Handful of crystals" , "Handful of crystals" , "Handful of crystals" , "Handful of crystals" , "Handful of crystals" , "Handful of crystals"));
		Rows.Add(new UIDBRow("InAppCrystal1" , "Pouch of crystals" , "Pouch of crystals" , "Pouch of crystals" , "Pouch of crystals" , "Pouch of crystals" , "Pouch of crystals" , "Pouch of crystals" , "Pouch of crystals" , "Pouch of crystals" , "Pouch of crystals" , "Pouch of crystals"));
		Rows.Add(new UIDBRow("InAppCrystal2" , "Bag of crystals" , "Bag of crystals" , "Bag of crystals" , "Bag of crystals" , "Bag of crystals" , "Bag of crystals" , "Bag of crystals" , "Bag of crystals" , "Bag of crystals" , "Bag of crystals" , "Bag of crystals"));
		Rows.Add(new UIDBRow("InAppCrystal3" , "Box of crystals" , "Box of crystals" , "Box of crystals" , "Box of crystals" , "Box of crystals" , "Box of crystals" , "Box of crystals" , "Box of crystals" , "Box of crystals" , "Box of crystals" , "Box of crystals"));
		Rows.Add(new UIDBRow("InAppCrystal4" , "Chest of crystals" , "Chest of crystals" , "Chest of crystals" , "Chest of crystals" , "Chest of crystals" , "Chest of crystals" , "Chest of crystals" , "Chest of crystals" , "Chest of crystals" , "Chest of crystals" , "Chest of crystals"));
		Rows.Add(new UIDBRow("InAppCrystal5" , "Vault of crystals" , "Vault of crystals" , "Vault of crystals" , "Vault of crystals" , "Vault of crystals" , "Vault of crystals" , "Vault of crystals" , "Vault of crystals" , "Vault of crystals" , "Vault of crystals" , "Vault of crystals"));
		Rows.Add(new UIDBRow("InternetOffline" , "No internet connection" , "No internet connection" , "No internet connection" , "No internet connection" , "No internet connection" , "No internet connection" , "No internet connection" , "No internet connection" , "No internet connection" , "No internet connection" , "No internet connection"));
		// The count comes first, so 5 gives "5 left".
		Rows.Add(new UIDBRow("ItemsLeft" , "{0} left" , "{0} left" , "{0} left" , "{0} left" , "{0} left" , "{0} left" , "{0} left" , "{0} left" , "{0} left" , "{0} left" , "{0} left"));
		Rows.Add(new UIDBRow("Legendary" , "Legendary" , "Legendary" , "Legendary" , "Legendary" , "Legendary" , "Legendary" , "Legendary" , "Legendary" , "Legendary" , "Legendary" , "Legendary"));
		Rows.Add(new UIDBRow("Level" , "Level" , "Level" , "Level" , "Level" , "Level" , "Level" , "Level" , "Level" , "Level" , "Level" , "Level"));
		// Three placeholders separated by the same literal backslash-n pair as FreeChestTimer.
		// With "100 coins", 40 and 200 it reads "Next level reward: 100 coins\nEXP: 40/200", where
		// \n is two characters.
		Rows.Add(new UIDBRow("LevelInfoDetails" , "Next level reward: {0}\\nEXP: {1}/{2}" , "Next level reward: {0}\\nEXP: {1}/{2}" , "Next level reward: {0}\\nEXP: {1}/{2}" , "Next level reward: {0}\\nEXP: {1}/{2}" , "Next level reward: {0}\\nEXP: {1}/{2}" , "Next level reward: {0}\\nEXP: {1}/{2}" , "Next level reward: {0}\\nEXP: {1}/{2}" , "Next level reward: {0}\\nEXP: {1}/{2}" , "Next level reward: {0}\\nEXP: {1}/{2}" , "Next level reward: {0}\\nEXP: {1}/{2}" , "Next level reward: {0}\\nEXP: {1}/{2}"));
		Rows.Add(new UIDBRow("LevelInfoDetailsMaxed" , "You have reached the max level." , "You have reached the max level." , "You have reached the max level." , "You have reached the max level." , "You have reached the max level." , "You have reached the max level." , "You have reached the max level." , "You have reached the max level." , "You have reached the max level." , "You have reached the max level." , "You have reached the max level."));
		// Index 53. Formatting with 12 gives "Level 12 required".
		Rows.Add(new UIDBRow("LevelRequired" , "Level {0} required" , "Level {0} required" , "Level {0} required" , "Level {0} required" , "Level {0} required" , "Level {0} required" , "Level {0} required" , "Level {0} required" , "Level {0} required" , "Level {0} required" , "Level {0} required"));
		Rows.Add(new UIDBRow("LevelUp" , "Level up" , "Level up" , "Level up" , "Level up" , "Level up" , "Level up" , "Level up" , "Level up" , "Level up" , "Level up" , "Level up"));
		Rows.Add(new UIDBRow("Locked" , "Locked" , "Locked" , "Locked" , "Locked" , "Locked" , "Locked" , "Locked" , "Locked" , "Locked" , "Locked" , "Locked"));
		Rows.Add(new UIDBRow("MailboxItem" , "You received {0}." , "You received {0}." , "You received {0}." , "You received {0}." , "You received {0}." , "You received {0}." , "You received {0}." , "You received {0}." , "You received {0}." , "You received {0}." , "You received {0}."));
		Rows.Add(new UIDBRow("MaxEnergy" , "Max energy" , "Max energy" , "Max energy" , "Max energy" , "Max energy" , "Max energy" , "Max energy" , "Max energy" , "Max energy" , "Max energy" , "Max energy"));
		Rows.Add(new UIDBRow("Maxed" , "Maxed" , "Maxed" , "Maxed" , "Maxed" , "Maxed" , "Maxed" , "Maxed" , "Maxed" , "Maxed" , "Maxed" , "Maxed"));
		Rows.Add(new UIDBRow("Mission" , "Mission" , "Mission" , "Mission" , "Mission" , "Mission" , "Mission" , "Mission" , "Mission" , "Mission" , "Mission" , "Mission"));
		Rows.Add(new UIDBRow("MissionControl" , "Mission control" , "Mission control" , "Mission control" , "Mission control" , "Mission control" , "Mission control" , "Mission control" , "Mission control" , "Mission control" , "Mission control" , "Mission control"));
		Rows.Add(new UIDBRow("MysteryBoxInfo" , "A mystery box holds a random reward." , "A mystery box holds a random reward." , "A mystery box holds a random reward." , "A mystery box holds a random reward." , "A mystery box holds a random reward." , "A mystery box holds a random reward." , "A mystery box holds a random reward." , "A mystery box holds a random reward." , "A mystery box holds a random reward." , "A mystery box holds a random reward." , "A mystery box holds a random reward."));
		Rows.Add(new UIDBRow("NewItems" , "New items" , "New items" , "New items" , "New items" , "New items" , "New items" , "New items" , "New items" , "New items" , "New items" , "New items"));
		Rows.Add(new UIDBRow("NewMission" , "New mission" , "New mission" , "New mission" , "New mission" , "New mission" , "New mission" , "New mission" , "New mission" , "New mission" , "New mission" , "New mission"));
		Rows.Add(new UIDBRow("NextEvent" , "Next event" , "Next event" , "Next event" , "Next event" , "Next event" , "Next event" , "Next event" , "Next event" , "Next event" , "Next event" , "Next event"));
		Rows.Add(new UIDBRow("NoNews" , "No news" , "No news" , "No news" , "No news" , "No news" , "No news" , "No news" , "No news" , "No news" , "No news" , "No news"));
		Rows.Add(new UIDBRow("NoThanks" , "No thanks" , "No thanks" , "No thanks" , "No thanks" , "No thanks" , "No thanks" , "No thanks" , "No thanks" , "No thanks" , "No thanks" , "No thanks"));
		Rows.Add(new UIDBRow("Normal" , "Normal" , "Normal" , "Normal" , "Normal" , "Normal" , "Normal" , "Normal" , "Normal" , "Normal" , "Normal" , "Normal"));
		Rows.Add(new UIDBRow("OnMission" , "On mission" , "On mission" , "On mission" , "On mission" , "On mission" , "On mission" , "On mission" , "On mission" , "On mission" , "On mission" , "On mission"));
		Rows.Add(new UIDBRow("Online" , "Online" , "Online" , "Online" , "Online" , "Online" , "Online" , "Online" , "Online" , "Online" , "Online" , "Online"));
		Rows.Add(new UIDBRow("OpenChestToUnlock" , "Open chests to unlock" , "Open chests to unlock" , "Open chests to unlock" , "Open chests to unlock" , "Open chests to unlock" , "Open chests to unlock" , "Open chests to unlock" , "Open chests to unlock" , "Open chests to unlock" , "Open chests to unlock" , "Open chests to unlock"));
		Rows.Add(new UIDBRow("Play" , "Play" , "Play" , "Play" , "Play" , "Play" , "Play" , "Play" , "Play" , "Play" , "Play" , "Play"));
		// The % after {0} is plain text in composite formatting, so 10 gives "Gain 10% extra coins
		// from all chests.".
		Rows.Add(new UIDBRow("PodBankInfo" , "Gain {0}% extra coins from all chests." , "Gain {0}% extra coins from all chests." , "Gain {0}% extra coins from all chests." , "Gain {0}% extra coins from all chests." , "Gain {0}% extra coins from all chests." , "Gain {0}% extra coins from all chests." , "Gain {0}% extra coins from all chests." , "Gain {0}% extra coins from all chests." , "Gain {0}% extra coins from all chests." , "Gain {0}% extra coins from all chests." , "Gain {0}% extra coins from all chests."));
		// Prize01 through Prize09 occupy indexes 73–81. The pack number is part of the text
		// itself, not a placeholder.
		Rows.Add(new UIDBRow("Prize01" , "Prize pack 1" , "Prize pack 1" , "Prize pack 1" , "Prize pack 1" , "Prize pack 1" , "Prize pack 1" , "Prize pack 1" , "Prize pack 1" , "Prize pack 1" , "Prize pack 1" , "Prize pack 1"));
		Rows.Add(new UIDBRow("Prize02" , "Prize pack 2" , "Prize pack 2" , "Prize pack 2" , "Prize pack 2" , "Prize pack 2" , "Prize pack 2" , "Prize pack 2" , "Prize pack 2" , "Prize pack 2" , "Prize pack 2" , "Prize pack 2"));
		Rows.Add(new UIDBRow("Prize03" , "Prize pack 3" , "Prize pack 3" , "Prize pack 3" , "Prize pack 3" , "Prize pack 3" , "Prize pack 3" , "Prize pack 3" , "Prize pack 3" , "Prize pack 3" , "Prize pack 3" , "Prize pack 3"));
		Rows.Add(new UIDBRow("Prize04" , "Prize pack 4" , "Prize pack 4" , "Prize pack 4" , "Prize pack 4" , "Prize pack 4" , "Prize pack 4" , "Prize pack 4" , "Prize pack 4" , "Prize pack 4" , "Prize pack 4" , "Prize pack 4"));
		Rows.Add(new UIDBRow("Prize05" , "Prize pack 5" , "Prize pack 5" , "Prize pack 5" , "Prize pack 5" , "Prize pack 5" , "Prize pack 5" , "Prize pack 5" , "Prize pack 5" , "Prize pack 5" , "Prize pack 5" , "Prize pack 5"));
		Rows.Add(new UIDBRow("Prize06" , "Prize pack 6" , "Prize pack 6" , "Prize pack 6" , "Prize pack 6" , "Prize pack 6" , "Prize pack 6" , "Prize pack 6" , "Prize pack 6" , "Prize pack 6" , "Prize pack 6" , "Prize pack 6"));
		Rows.Add(new UIDBRow("Prize07" , "Prize pack 7" , "Prize pack 7" , "Prize pack 7" , "Prize pack 7" , "Prize pack 7" , "Prize pack 7" , "Prize pack 7" , "Prize pack 7" , "Prize pack 7" , "Prize pack 7" , "Prize pack 7"));
		Rows.Add(new UIDBRow("Prize08" , "Prize pack 8" , "Prize pack 8" , "Prize pack 8" , "Prize pack 8" , "Prize pack 8" , "Prize pack 8" , "Prize pack 8" , "Prize pack 8" , "Prize pack 8" , "Prize pack 8" , "Prize pack 8"));
		Rows.Add(new UIDBRow("Prize09" , "Prize pack 9" , "Prize pack 9" , "Prize pack 9" , "Prize pack 9" , "Prize pack 9" , "Prize pack 9" , "Prize pack 9" , "Prize pack 9" , "Prize pack 9" , "Prize pack 9" , "Prize pack 9"));
		Rows.Add(new UIDBRow("Rare" , "Rare" , "Rare" , "Rare" , "Rare" , "Rare" , "Rare" , "Rare" , "Rare" , "Rare" , "Rare" , "Rare"));
		Rows.Add(new UIDBRow("ResetData" , "Reset game data" , "Reset game data" , "Reset game data" , "Reset game data" , "Reset game data" , "Reset game data" , "Reset game data" , "Reset game data" , "Reset game data" , "Reset game data" , "Reset game data"));
		Rows.Add(new UIDBRow("SavingGame" , "Saving game..." , "Saving game..." , "Saving game..." , "Saving game..." , "Saving game..." , "Saving game..." , "Saving game..." , "Saving game..." , "Saving game..." , "Saving game..." , "Saving game..."));
		Rows.Add(new UIDBRow("Select" , "Select" , "Select" , "Select" , "Select" , "Select" , "Select" , "Select" , "Select" , "Select" , "Select" , "Select"));
		Rows.Add(new UIDBRow("Selected" , "Selected" , "Selected" , "Selected" , "Selected" , "Selected" , "Selected" , "Selected" , "Selected" , "Selected" , "Selected" , "Selected"));
		Rows.Add(new UIDBRow("ShiftyShopInfo" , "Buy bonuses to use in your next battle." , "Buy bonuses to use in your next battle." , "Buy bonuses to use in your next battle." , "Buy bonuses to use in your next battle." , "Buy bonuses to use in your next battle." , "Buy bonuses to use in your next battle." , "Buy bonuses to use in your next battle." , "Buy bonuses to use in your next battle." , "Buy bonuses to use in your next battle." , "Buy bonuses to use in your next battle." , "Buy bonuses to use in your next battle."));
		Rows.Add(new UIDBRow("SpecialEvent" , "Special event" , "Special event" , "Special event" , "Special event" , "Special event" , "Special event" , "Special event" , "Special event" , "Special event" , "Special event" , "Special event"));
		// Same four-part countdown layout as EventEnd at index 29; this row is index 89 and needs
		// four values as well.
		Rows.Add(new UIDBRow("SpecialOfferTime" , "Offer ends in {0}d {1}h {2}m {3}s" , "Offer ends in {0}d {1}h {2}m {3}s" , "Offer ends in {0}d {1}h {2}m {3}s" , "Offer ends in {0}d {1}h {2}m {3}s" , "Offer ends in {0}d {1}h {2}m {3}s" , "Offer ends in {0}d {1}h {2}m {3}s" , "Offer ends in {0}d {1}h {2}m {3}s" , "Offer ends in {0}d {1}h {2}m {3}s" , "Offer ends in {0}d {1}h {2}m {3}s" , "Offer ends in {0}d {1}h {2}m {3}s" , "Offer ends in {0}d {1}h {2}m {3}s"));
		Rows.Add(new UIDBRow("TaskRefresh" , "New tasks every day." , "New tasks every day." , "New tasks every day." , "New tasks every day." , "New tasks every day." , "New tasks every day." , "New tasks every day." , "New tasks every day." , "New tasks every day." , "New tasks every day." , "New tasks every day."));
		Rows.Add(new UIDBRow("TechBoom" , "Boom" , "Boom" , "Boom" , "Boom" , "Boom" , "Boom" , "Boom" , "Boom" , "Boom" , "Boom" , "Boom"));
		Rows.Add(new UIDBRow("TechHeal" , "Heal" , "Heal" , "Heal" , "Heal" , "Heal" , "Heal" , "Heal" , "Heal" , "Heal" , "Heal" , "Heal"));
		Rows.Add(new UIDBRow("TechInfo" , "Tech" , "Tech" , "Tech" , "Tech" , "Tech" , "Tech" , "Tech" , "Tech" , "Tech" , "Tech" , "Tech"));
		// Four placeholders over four lines joined by literal backslash-n pairs. With 5, 20, 10
		// and 15 it gives "Each maxed tech adds +5% bonus.", then life, boom and plasma lines
		// reading 20%, 10% and 15%.
		Rows.Add(new UIDBRow("TechInfoDetails" , "Each maxed tech adds +{0}% bonus.\\nLife bonus: {1}%\\nBoom bonus: {2}%\\nPlasma bonus: {3}%" , "Each maxed tech adds +{0}% bonus.\\nLife bonus: {1}%\\nBoom bonus: {2}%\\nPlasma bonus: {3}%" , "Each maxed tech adds +{0}% bonus.\\nLife bonus: {1}%\\nBoom bonus: {2}%\\nPlasma bonus: {3}%" , "Each maxed tech adds +{0}% bonus.\\nLife bonus: {1}%\\nBoom bonus: {2}%\\nPlasma bonus: {3}%" , "Each maxed tech adds +{0}% bonus.\\nLife bonus: {1}%\\nBoom bonus: {2}%\\nPlasma bonus: {3}%" , "Each maxed tech adds +{0}% bonus.\\nLife bonus: {1}%\\nBoom bonus: {2}%\\nPlasma bonus: {3}%" , "Each maxed tech adds +{0}% bonus.\\nLife bonus: {1}%\\nBoom bonus: {2}%\\nPlasma bonus: {3}%" , "Each maxed tech adds +{0}% bonus.\\nLife bonus: {1}%\\nBoom bonus: {2}%\\nPlasma bonus: {3}%" , "Each maxed tech adds +{0}% bonus.\\nLife bonus: {1}%\\nBoom bonus: {2}%\\nPlasma bonus: {3}%" , "Each maxed tech adds +{0}% bonus.\\nLife bonus: {1}%\\nBoom bonus: {2}%\\nPlasma bonus: {3}%" , "Each maxed tech adds +{0}% bonus.\\nLife bonus: {1}%\\nBoom bonus: {2}%\\nPlasma bonus: {3}%"));
		Rows.Add(new UIDBRow("TechPlasma" , "Plasma" , "Plasma" , "Plasma" , "Plasma" , "Plasma" , "Plasma" , "Plasma" , "Plasma" , "Plasma" , "Plasma" , "Plasma"));
		Rows.Add(new UIDBRow("Undiscovered" , "Undiscovered" , "Undiscovered" , "Undiscovered" , "Undiscovered" , "Undiscovered" , "Undiscovered" , "Undiscovered" , "Undiscovered" , "Undiscovered" , "Undiscovered" , "Undiscovered"));
		Rows.Add(new UIDBRow("Unknown" , "Unknown" , "Unknown" , "Unknown" , "Unknown" , "Unknown" , "Unknown" , "Unknown" , "Unknown" , "Unknown" , "Unknown" , "Unknown"));
		Rows.Add(new UIDBRow("UpdateNow" , "Update now" , "Update now" , "Update now" , "Update now" , "Update now" , "Update now" , "Update now" , "Update now" , "Update now" , "Update now" , "Update now"));
		Rows.Add(new UIDBRow("WaitAMoment" , "Wait a moment" , "Wait a moment" , "Wait a moment" , "Wait a moment" , "Wait a moment" , "Wait a moment" , "Wait a moment" , "Wait a moment" , "Wait a moment" , "Wait a moment" , "Wait a moment"));
		// From here on the keys no longer follow alphabetical order. ZiggeeBundle, VickyBundle and
		// DukeBundle sit at 100–102, and the rule texts from None follow at 103, so only
		// positional agreement with rowIds matters.
		Rows.Add(new UIDBRow("ZiggeeBundle" , "Ziggee bundle" , "Ziggee bundle" , "Ziggee bundle" , "Ziggee bundle" , "Ziggee bundle" , "Ziggee bundle" , "Ziggee bundle" , "Ziggee bundle" , "Ziggee bundle" , "Ziggee bundle" , "Ziggee bundle"));
		Rows.Add(new UIDBRow("VickyBundle" , "Vicky bundle" , "Vicky bundle" , "Vicky bundle" , "Vicky bundle" , "Vicky bundle" , "Vicky bundle" , "Vicky bundle" , "Vicky bundle" , "Vicky bundle" , "Vicky bundle" , "Vicky bundle"));
		Rows.Add(new UIDBRow("DukeBundle" , "Duke bundle" , "Duke bundle" , "Duke bundle" , "Duke bundle" , "Duke bundle" , "Duke bundle" , "Duke bundle" , "Duke bundle" , "Duke bundle" , "Duke bundle" , "Duke bundle"));
		// Index 103, reached by rowIds.None. Unlike the super and title tables, where the empty or
		// none entry is index 0, this key is not 0, so an unset rowIds value here resolves to the
		// AdsRemaining text.
		Rows.Add(new UIDBRow("None" , "No special rule" , "No special rule" , "No special rule" , "No special rule" , "No special rule" , "No special rule" , "No special rule" , "No special rule" , "No special rule" , "No special rule" , "No special rule"));
		// Indexes 104–112 hold one "No ... pods" text per pod colour or kind, none of them with a
		// placeholder.
		Rows.Add(new UIDBRow("NoRed" , "No red pods" , "No red pods" , "No red pods" , "No red pods" , "No red pods" , "No red pods" , "No red pods" , "No red pods" , "No red pods" , "No red pods" , "No red pods"));
		Rows.Add(new UIDBRow("NoGreen" , "No green pods" , "No green pods" , "No green pods" , "No green pods" , "No green pods" , "No green pods" , "No green pods" , "No green pods" , "No green pods" , "No green pods" , "No green pods"));
		Rows.Add(new UIDBRow("NoBlue" , "No blue pods" , "No blue pods" , "No blue pods" , "No blue pods" , "No blue pods" , "No blue pods" , "No blue pods" , "No blue pods" , "No blue pods" , "No blue pods" , "No blue pods"));
		Rows.Add(new UIDBRow("NoYellow" , "No yellow pods" , "No yellow pods" , "No yellow pods" , "No yellow pods" , "No yellow pods" , "No yellow pods" , "No yellow pods" , "No yellow pods" , "No yellow pods" , "No yellow pods" , "No yellow pods"));
		Rows.Add(new UIDBRow("NoPurple" , "No purple pods" , "No purple pods" , "No purple pods" , "No purple pods" , "No purple pods" , "No purple pods" , "No purple pods" , "No purple pods" , "No purple pods" , "No purple pods" , "No purple pods"));
		Rows.Add(new UIDBRow("NoPuff" , "No Puff pods" , "No Puff pods" , "No Puff pods" , "No Puff pods" , "No Puff pods" , "No Puff pods" , "No Puff pods" , "No Puff pods" , "No Puff pods" , "No Puff pods" , "No Puff pods"));
		Rows.Add(new UIDBRow("NoAnimal" , "No Animal pods" , "No Animal pods" , "No Animal pods" , "No Animal pods" , "No Animal pods" , "No Animal pods" , "No Animal pods" , "No Animal pods" , "No Animal pods" , "No Animal pods" , "No Animal pods"));
		Rows.Add(new UIDBRow("NoOddity" , "No Oddity pods" , "No Oddity pods" , "No Oddity pods" , "No Oddity pods" , "No Oddity pods" , "No Oddity pods" , "No Oddity pods" , "No Oddity pods" , "No Oddity pods" , "No Oddity pods" , "No Oddity pods"));
		Rows.Add(new UIDBRow("NoRobot" , "No Robot pods" , "No Robot pods" , "No Robot pods" , "No Robot pods" , "No Robot pods" , "No Robot pods" , "No Robot pods" , "No Robot pods" , "No Robot pods" , "No Robot pods" , "No Robot pods"));
		Rows.Add(new UIDBRow("RandomPod" , "Random pods" , "Random pods" , "Random pods" , "Random pods" , "Random pods" , "Random pods" , "Random pods" , "Random pods" , "Random pods" , "Random pods" , "Random pods"));
		// Indexes 114–117 hold the remaining "No ..." texts, which need no formatting.
		Rows.Add(new UIDBRow("NoPlasma" , "No plasma" , "No plasma" , "No plasma" , "No plasma" , "No plasma" , "No plasma" , "No plasma" , "No plasma" , "No plasma" , "No plasma" , "No plasma"));
		Rows.Add(new UIDBRow("NoSupers" , "No supers" , "No supers" , "No supers" , "No supers" , "No supers" , "No supers" , "No supers" , "No supers" , "No supers" , "No supers" , "No supers"));
		Rows.Add(new UIDBRow("NoAbilities" , "No abilities" , "No abilities" , "No abilities" , "No abilities" , "No abilities" , "No abilities" , "No abilities" , "No abilities" , "No abilities" , "No abilities" , "No abilities"));
		Rows.Add(new UIDBRow("NoArtifact" , "No artifact" , "No artifact" , "No artifact" , "No artifact" , "No artifact" , "No artifact" , "No artifact" , "No artifact" , "No artifact" , "No artifact" , "No artifact"));
		// Last row, at index 118. A text appended after it needs a rowIds member after DecayZone
		// and a rowNames entry at the end.
		Rows.Add(new UIDBRow("DecayZone" , "Decay zone" , "Decay zone" , "Decay zone" , "Decay zone" , "Decay zone" , "Decay zone" , "Decay zone" , "Decay zone" , "Decay zone" , "Decay zone" , "Decay zone"));
	}

	/// <summary>
	/// Parses the key with case-sensitive Enum.Parse and indexes Rows with it, so "Play" gives 71.
	/// An unknown or differently cased name, an empty string or null raises ArgumentException or a
	/// subclass, which is logged before null is returned. A numeric string such as "200" parses but
	/// overruns Rows, and the resulting ArgumentOutOfRangeException is logged the same way.
	/// </summary>
	public IGoogle2uRow GetGenRow(string in_RowString)
	{
		IGoogle2uRow row = null;
		try {
			// Enum.Parse also accepts a comma list and ORs the values. "Busy, Chapter" gives 2 | 8
			// = 10 and returns the ClaimNow row without any error.
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		return row;
	}


	/// <summary>
	/// Indexes Rows with the enum's integer value, so rowIds.DecayZone returns Rows[118]. A cast
	/// value outside 0–118, such as (rowIds)119, makes the list indexer throw
	/// ArgumentOutOfRangeException to the caller.
	/// </summary>
	public IGoogle2uRow GetGenRow(rowIds in_RowID)
	{
		IGoogle2uRow row = null;
		try {
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}

	/// <summary>
	/// Same direct index as the enum GetGenRow, typed as UIDBRow so the language fields or
	/// GetStringData can be used without a cast.
	/// </summary>
	public UIDBRow GetRow(rowIds in_RowID)
	{
		UIDBRow row = null;
		try {
			row = Rows[(int)in_RowID];
		} catch (System.Collections.Generic.KeyNotFoundException e){
			Debug.LogError(in_RowID + " not found: " + e.Message);
		}
		return row;
	}
	
	/// <summary>
	/// Same parsing and logging as GetGenRow(string), with a UIDBRow result. Calling GetStringData
	/// on the result throws NullReferenceException when the name did not resolve, so check for null
	/// first.
	/// </summary>
	public UIDBRow GetRow(string in_RowString)
	{
		UIDBRow row = null;
		try {
			row = Rows[(int)Enum.Parse(typeof(rowIds), in_RowString)];
		} catch (System.ArgumentException) {
			Debug.LogError(in_RowString +  " is not a member of the rowIds enumeration.");
		}
		return row;
	}

	
	#region Enums
	/// <summary>
	/// The implicit values 0–118 are the row indexes. Reordering members, inserting one in the
	/// middle or giving explicit values breaks the match with the constructor's Add calls unless
	/// both change together.
	/// </summary>
	public enum rowIds
	{ 
		/// <summary>
		/// Value 0, so this is the key any unset rowIds field or array element in this table
		/// resolves to.
		/// </summary>
		AdsRemaining,
		Assign,
		Busy,
		BuyCardsTo,
		BuyToUnlock,
		CannotGoBackTutorial,
		CardRefresh,
		ChallengeLevel,
		Chapter,
		ClaimFreeChest,
		ClaimNow,
		Collection,
		ComingSoon,
		Common,
		Completed,
		ContributionInfo,
		Damage,
		Day,
		Defeated,
		Delivery,
		DevGiftSorry,
		DevGiftThanks,
		Domination,
		/// <summary>
		/// EXP precedes Easy because the keys up to WaitAMoment are in ordinal, case-sensitive
		/// order, where 'X' sorts before 'a'. The order itself matters only for matching Rows.
		/// </summary>
		EXP,
		Easy,
		EndlessMode,
		Energy,
		Epic,
		Episode,
		EventEnd,
		EventEnded,
		ExitGame,
		ExitGameDescription,
		FreeChestTimer,
		FreeCoins,
		Hard,
		HexCoins,
		HexCrystals,
		InAppCoin0,
		InAppCoin1,
		InAppCoin2,
		InAppCrystal0,
		InAppCrystal1,
		InAppCrystal2,
		InAppCrystal3,
		InAppCrystal4,
		InAppCrystal5,
		InternetOffline,
		ItemsLeft,
		Legendary,
		Level,
		LevelInfoDetails,
		LevelInfoDetailsMaxed,
		LevelRequired,
		LevelUp,
		Locked,
		MailboxItem,
		MaxEnergy,
		Maxed,
		Mission,
		MissionControl,
		MysteryBoxInfo,
		NewItems,
		NewMission,
		NextEvent,
		NoNews,
		NoThanks,
		Normal,
		OnMission,
		Online,
		OpenChestToUnlock,
		Play,
		PodBankInfo,
		Prize01,
		Prize02,
		Prize03,
		Prize04,
		Prize05,
		Prize06,
		Prize07,
		Prize08,
		Prize09,
		Rare,
		ResetData,
		SavingGame,
		Select,
		Selected,
		ShiftyShopInfo,
		SpecialEvent,
		SpecialOfferTime,
		TaskRefresh,
		TechBoom,
		TechHeal,
		TechInfo,
		/// <summary>
		/// Value 94. Its row is the only one whose four placeholders are spread over four lines, so
		/// formatting it needs four values.
		/// </summary>
		TechInfoDetails,
		TechPlasma,
		Undiscovered,
		Unknown,
		UpdateNow,
		WaitAMoment,
		/// <summary>
		/// Value 100, the first key out of alphabetical order. ZiggeeBundle, VickyBundle and
		/// DukeBundle are 100, 101 and 102, and must keep these positions because Rows is filled in
		/// the same sequence.
		/// </summary>
		ZiggeeBundle,
		VickyBundle,
		DukeBundle,
		/// <summary>
		/// Value 103. Its "No special rule" text heads the run of rule texts that ends with
		/// DecayZone.
		/// </summary>
		None,
		NoRed,
		NoGreen,
		NoBlue,
		NoYellow,
		NoPurple,
		NoPuff,
		NoAnimal,
		NoOddity,
		NoRobot,
		RandomPod,
		NoPlasma,
		NoSupers,
		NoAbilities,
		NoArtifact,
		/// <summary>
		/// Value 118, the highest. Rows has 119 entries, so any integer above 118 cast to rowIds
		/// has no row.
		/// </summary>
		DecayZone
	}
	#endregion
	

}
}
