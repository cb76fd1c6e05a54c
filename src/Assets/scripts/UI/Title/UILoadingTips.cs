/*
 * Fills three loading-screen labels with feature lines for the slot mission being loaded. Start
 * reads the current mission's name from the slots database and passes it to SetMissionLable, whose
 * string switch writes fixed text into Lable1, Lable2 and Lable3. Many names share the same three
 * lines, and some leave the third label blank. A name that is not listed, null included, falls to
 * the default case, which empties all three labels.
 */
using UnityEngine;
using System;

public class UILoadingTips : ViewBase 
{
	/// <summary>
	/// Every branch of SetMissionLable writes all three of these labels, so none may be unassigned
	/// when Start runs.
	/// </summary>
	public UILabel Lable1;
	public UILabel Lable2;
	public UILabel Lable3;
	/// <summary>
	/// Reads V_NowMission.name only once, after safeUseDB. The labels are not refreshed if the
	/// current mission changes later while this object lives.
	/// </summary>
	void Start () 
	{
		safeUseDB();
		SetMissionLable(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name);
	}
	
	/// <summary>
	/// Matching is exact and case-sensitive, as in any C# string switch. A name that differs only
	/// in case or spacing lands in default and shows blank labels. Every branch assigns all three
	/// labels, so no text from an earlier call survives.
	/// </summary>
	void SetMissionLable(string MissionName)
	{
		switch (MissionName)
		{
		// IcePrincess, LotusDream, SkullMagic and MedusaMoney share identical text. Changing the
		// wording for one means repeating the change in all four cases.
		case "IcePrincess":

			Lable1.text = "Random Symbol bonus";
			Lable2.text = "Giant symbol for bigger win";
			Lable3.text = "Win up to 8 free games";

			break;
			
		case "LotusDream":

			Lable1.text = "Random Symbol bonus";
			Lable2.text = "Giant symbol for bigger win";
			Lable3.text = "Win up to 8 free games";
			
			break;
			
		case "SkullMagic":

			Lable1.text = "Random Symbol bonus";
			Lable2.text = "Giant symbol for bigger win";
			Lable3.text = "Win up to 8 free games";
			
			break;

		case "MedusaMoney":

			Lable1.text = "Random Symbol bonus";
			Lable2.text = "Giant symbol for bigger win";
			Lable3.text = "Win up to 8 free games";
			break;

		// FairyCrystal, MermaidShell and LovelyBandit form one group: the random WILD line, a
		// 20-game cap and the progressive changer line.
		case "FairyCrystal":

			Lable1.text = "Random WILD feature";
			Lable2.text = "Win up to 20 free games";
			Lable3.text = "Progressive WILD Changers feature";
			
			break;
			
		case "MermaidShell":

			Lable1.text = "Random WILD feature";
			Lable2.text = "Win up to 20 free games";
			Lable3.text = "Progressive WILD Changers feature";
			
			break;
			
		case "LovelyBandit":
			
			Lable1.text = "Random WILD feature";
			Lable2.text = "Win up to 20 free games";
			Lable3.text = "Progressive WILD Changers feature";
			
			break;
			
		// ZeusThunder and FortuneEmperor keep the random WILD first line of the group above but
		// show a free-game multiplier and a 64-game cap instead.
		case "ZeusThunder":
			
			Lable1.text = "Random WILD feature";
			Lable2.text = "Free game win multiplier";
			Lable3.text = "Win up to 64 free games";
			
			break;

		case "FortuneEmperor":
			
			Lable1.text = "Random WILD feature";
			Lable2.text = "Free game win multiplier";
			Lable3.text = "Win up to 64 free games";
			
			break;

		// FranksteinCash, AussieGold, ChilliMagic and ReelKungFu share the WILD Pays and sticky
		// WILD text with a 10-game cap.
		case "FranksteinCash":
			
			Lable1.text = "WILD Pays bonus feature";
			Lable2.text = "Sticky WILDs in free games";
			Lable3.text = "Win up to 10 free games";
			
			break;

		case "AussieGold":
			
			Lable1.text = "WILD Pays bonus feature";
			Lable2.text = "Sticky WILDs in free games";
			Lable3.text = "Win up to 10 free games";
			
			break;

		case "ChilliMagic":
			
			Lable1.text = "WILD Pays bonus feature";
			Lable2.text = "Sticky WILDs in free games";
			Lable3.text = "Win up to 10 free games";
			
			break;
			
		case "ReelKungFu":
			
			Lable1.text = "WILD Pays bonus feature";
			Lable2.text = "Sticky WILDs in free games";
			Lable3.text = "Win up to 10 free games";
			
			break;
			
		// FaFaFa and MonsterBride form a pair. Their cap appears on the second label and the
		// retrigger line on the third.
		case "FaFaFa":
			
			Lable1.text = "First Reel WILD replication feature";
			Lable2.text = "Win up to 10 free games";
			Lable3.text = "Two scatters retrigger feature";
			
			break;
			
		case "MonsterBride":
			
			Lable1.text = "First Reel WILD replication feature";
			Lable2.text = "Win up to 10 free games";
			Lable3.text = "Two scatters retrigger feature";
			
			break;
			
		// BeautifulOutlaws, JokersFortune, KittyMillions and FairyForest have only two lines, so
		// the third label is cleared rather than left unchanged.
		case "BeautifulOutlaws":
			
			Lable1.text = "Progressive Jackpot feature";
			Lable2.text = "Win up to 10 free games";
			Lable3.text = string.Empty;
			
			break;
			
		case "JokersFortune":
			
			Lable1.text = "Progressive Jackpot feature";
			Lable2.text = "Win up to 10 free games";
			Lable3.text = string.Empty;
			
			break;
			
		case "KittyMillions":
			
			Lable1.text = "Progressive Jackpot feature";
			Lable2.text = "Win up to 10 free games";
			Lable3.text = string.Empty;
			
			break;
			
		case "FairyForest":
			
			Lable1.text = "Progressive Jackpot feature";
			Lable2.text = "Win up to 10 free games";
			Lable3.text = string.Empty;
			
			break;
			
		// VampireCash and WitchyWitch share the replicating reels text with a 6-game cap.
		case "VampireCash":
			
			Lable1.text = "Replicating reels feature";
			Lable2.text = "Win up to 6 free games";
			Lable3.text = "Win multiplier feature in free games";
			
			break;
			
		case "WitchyWitch":
			
			Lable1.text = "Replicating reels feature";
			Lable2.text = "Win up to 6 free games";
			Lable3.text = "Win multiplier feature in free games";
			
			break;
			
		// GoldenPhoenix and NileQueen each have text used by no other name.
		case "GoldenPhoenix":
			
			Lable1.text = "Random WILD&Multipliers Feature";
			Lable2.text = "Golden Eggs bonus game";
			Lable3.text = "Up to 10 free games";
			
			break;
			
		case "NileQueen":
			
			Lable1.text = "WILD Win multiplier feature";
			Lable2.text = "Up to 20 free games";
			Lable3.text = "Progressive Queen's Symbol feature";
			
			break;
			
		// SantasGift, LuckyValentine and ThunderMoon share the Lock and Spin text, with the
		// jackpot tiers on the third label.
		case "SantasGift":
			
			Lable1.text = "Lock and Spin feature";
			Lable2.text = "Win up to 10 free games";
			Lable3.text = "Minor, Major and Grand jackpots";
			
			break;

		case "LuckyValentine":
			
			Lable1.text = "Lock and Spin feature";
			Lable2.text = "Win up to 10 free games";
			Lable3.text = "Minor, Major and Grand jackpots";
			
			break;
			
		case "ThunderMoon":
			
			Lable1.text = "Lock and Spin feature";
			Lable2.text = "Win up to 10 free games";
			Lable3.text = "Minor, Major and Grand jackpots";
			
			break;
			
		// JadePrincess and FrozenWild show two lines and blank the third.
		case "JadePrincess":
			
			Lable1.text = "Random WILD Blocks feature";
			Lable2.text = "Win up to 20 free games";
			Lable3.text = string.Empty;
			
			break;
			
		case "FrozenWild":
			
			Lable1.text = "Random WILD Blocks feature";
			Lable2.text = "Win up to 20 free games";
			Lable3.text = string.Empty;
			
			break;
			
		// TikiTahiti, OceanWonders, WildWildVegas and CherrySpring share the Twin Symbol text with
		// a 5-game cap.
		case "TikiTahiti":
			
			Lable1.text = "Twin Symbol feature";
			Lable2.text = "Up to 5 free games";
			Lable3.text = "Retrigger to win more free games";
			
			break;
			
		case "OceanWonders":
			
			Lable1.text = "Twin Symbol feature";
			Lable2.text = "Up to 5 free games";
			Lable3.text = "Retrigger to win more free games";
			
			break;
			
		case "WildWildVegas":
			
			Lable1.text = "Twin Symbol feature";
			Lable2.text = "Up to 5 free games";
			Lable3.text = "Retrigger to win more free games";
			
			break;
			
		case "CherrySpring":
			
			Lable1.text = "Twin Symbol feature";
			Lable2.text = "Up to 5 free games";
			Lable3.text = "Retrigger to win more free games";
			
			break;

		// GoldenWest, KungFuTemple and MagicRiches share the WILD multiplier first line with a
		// 10-game cap and a free-game options line.
		case "GoldenWest":
			
			Lable1.text = "WILD Win multiplier feature";
			Lable2.text = "Up to 10 free games";
			Lable3.text = "Three free games options";
			
			break;
			
		case "KungFuTemple":
			
			Lable1.text = "WILD Win multiplier feature";
			Lable2.text = "Up to 10 free games";
			Lable3.text = "Three free games options";
			
			break;
			
		case "MagicRiches":
			
			Lable1.text = "WILD Win multiplier feature";
			Lable2.text = "Up to 10 free games";
			Lable3.text = "Three free games options";
			
			break;

		// StoneFortune and JungleWildII reuse that multiplier first line but add a WILD Changer
		// line and leave the third label blank.
		case "StoneFortune":
			
			Lable1.text = "WILD Win multiplier feature";
			Lable2.text = "WILD Changer feature";
			Lable3.text = string.Empty;
			
			break;

		case "JungleWildII":
			
			Lable1.text = "WILD Win multiplier feature";
			Lable2.text = "WILD Changer feature";
			Lable3.text = string.Empty;
			
			break;

		// WinterMagic and LovelySkulls share a two-line text with a 12-game cap.
		case "WinterMagic":
			
			Lable1.text = "Full stack triggers 2 WILD stacks";
			Lable2.text = "Win up to 12 free games";
			Lable3.text = string.Empty;
			
			break;
			
		case "LovelySkulls":
			
			Lable1.text = "Full stack triggers 2 WILD stacks";
			Lable2.text = "Win up to 12 free games";
			Lable3.text = string.Empty;
			
			break;

		// MagicLeprechaun and GeniesWish3 show the same three lines even though their names
		// differ.
		case "MagicLeprechaun":
			
			Lable1.text = "End of the Rainbow bonus game";
			Lable2.text = "Wheel bonus feature";
			Lable3.text = "Win up to 7 free games";
			
			break;
			
		case "GeniesWish3":
			
			Lable1.text = "End of the Rainbow bonus game";
			Lable2.text = "Wheel bonus feature";
			Lable3.text = "Win up to 7 free games";
			
			break;

		// FirePrincess stands alone. SnowQueen and MedusaGold below share the 10X multiplier text.
		case "FirePrincess":
			
			Lable1.text = "Fire symbol bonus";
			Lable2.text = "Giant symbol for bigger win";
			Lable3.text = "Win multiplier in free games";
			
			break;
			
		case "SnowQueen":
			
			Lable1.text = "Win multiplier up to 10X";
			Lable2.text = "Fixed WILD reel in free games";
			Lable3.text = "Up to 10 free games";
			
			break;
			
		case "MedusaGold":
			
			Lable1.text = "Win multiplier up to 10X";
			Lable2.text = "Fixed WILD reel in free games";
			Lable3.text = "Up to 10 free games";
			
			break;
			
		// AmazonTreasure and JungleRaider below each have unique text. Only JungleRaider fills the
		// third label.
		case "AmazonTreasure":

			Lable1.text = "Leapy Froggy feature";
			Lable2.text = "Win up to 20 free games";
			Lable3.text = string.Empty;
			
			break;

		case "JungleRaider":
			
			Lable1.text = "3x3 Giant Symbol feature";
			Lable2.text = "Win up to 6 free games";
			Lable3.text = "Finish task to earn bonus coins";
			
			break;

		// PandorasGifts and LuckyDragon share the treasure box text and blank the third label.
		case "PandorasGifts":
			
			Lable1.text = "Treasure box awards WILD reels";
			Lable2.text = "Win up to 20 free games";
			Lable3.text = string.Empty;
			
			break;
			
		case "LuckyDragon":
			
			Lable1.text = "Treasure box awards WILD reels";
			Lable2.text = "Win up to 20 free games";
			Lable3.text = string.Empty;
			
			break;
			
		// RoseAndBeast and LittleRed share only the first line. LittleRed's other lines differ,
		// and its third label is blank.
		case "RoseAndBeast":
			
			Lable1.text = "5 Step Bonus feature";
			Lable2.text = "WILD Win multiplier feature";
			Lable3.text = "Win up to 7 free games";
			
			break;
			
		case "LittleRed":
			
			Lable1.text = "5 Step Bonus feature";
			Lable2.text = "Fixed WILD reel in free games";
			Lable3.text = string.Empty;

			break;

		// WonderlandParty3 and BeeWild share a text that says free spins rather than free games.
		case "WonderlandParty3":
			
			Lable1.text = "Full first reel wins 2 respins";
			Lable2.text = "Win up to 10 free spins";
			Lable3.text = "WILD Changer feature";
			
			break;
			
		case "BeeWild":
			
			Lable1.text = "Full first reel wins 2 respins";
			Lable2.text = "Win up to 10 free spins";
			Lable3.text = "WILD Changer feature";
			
			break;
			
		// FortuneKitty, MunichParty2 and TajTreasure share the end to end WILD text and blank the
		// third label.
		case "FortuneKitty":
			
			Lable1.text = "End to end WILD feature";
			Lable2.text = "Win up to 10 free games";
			Lable3.text = string.Empty;
			
			break;
			
		case "MunichParty2":
			
			Lable1.text = "End to end WILD feature";
			Lable2.text = "Win up to 10 free games";
			Lable3.text = string.Empty;
			
			break;
			
		case "TajTreasure":
			
			Lable1.text = "End to end WILD feature";
			Lable2.text = "Win up to 10 free games";
			Lable3.text = string.Empty;
			
			break;
			
		// MagicFortune stands alone, though its second line matches the sticky WILD group above.
		case "MagicFortune":
			
			Lable1.text = "WILD Reel with Win Multiplier";
			Lable2.text = "Sticky WILDs in free games";
			Lable3.text = string.Empty;
			
			break;
			
		// ArcticWild and LuckyCracker share three lines. JungleMoney and VampireNight below reuse
		// the Extra WILDs first line with different remaining lines.
		case "ArcticWild":
			
			Lable1.text = "Extra WILDs feature";
			Lable2.text = "WILD Win multiplier feature";
			Lable3.text = "Win up to 20 free games";
			
			break;
			
		case "LuckyCracker":
			
			Lable1.text = "Extra WILDs feature";
			Lable2.text = "WILD Win multiplier feature";
			Lable3.text = "Win up to 20 free games";
			
			break;
			
		// WildMardigras uses two free-spin lines and blanks the third label.
		case "WildMardigras":
			
			Lable1.text = "Second Chance to Win Free Games";
			Lable2.text = "WILD Symbol Changer in free spins";
			Lable3.text = string.Empty;
			
			break;
			
		case "JungleMoney":
			
			Lable1.text = "Extra WILDs feature";
			Lable2.text = "Two WILD Reels feature";
			Lable3.text = "Win up to 20 free games";
			
			break;

		case "VampireNight":
			
			Lable1.text = "Extra WILDs feature";
			Lable2.text = "WILD Win multiplier feature";
			Lable3.text = string.Empty;
			
			break;
			
		// ThreePanda, ThreePenguins and ThreePuppies share the double and triple symbol text.
		case "ThreePanda":
			
			Lable1.text = "Double and Triple Symbol feature";
			Lable2.text = "Free Game Options Feature";
			Lable3.text = string.Empty;
			
			break;
			
		case "ThreePenguins":
			
			Lable1.text = "Double and Triple Symbol feature";
			Lable2.text = "Free Game Options Feature";
			Lable3.text = string.Empty;
			
			break;
			
		case "ThreePuppies":

			Lable1.text = "Double and Triple Symbol feature";
			Lable2.text = "Free Game Options Feature";
			Lable3.text = string.Empty;

			break;

		// FarmFortune and PirateCash share one text. MysticCats and WolfMoon below keep the same
		// first line but show an extra free games line instead of the jackpots.
		case "FarmFortune":
			
			Lable1.text = "Fixed WILD reel in free games";
			Lable2.text = "Minor, Major and Grand jackpots";
			Lable3.text = string.Empty;
			
			break;
			
		case "PirateCash":
			
			Lable1.text = "Fixed WILD reel in free games";
			Lable2.text = "Minor, Major and Grand jackpots";
			Lable3.text = string.Empty;
			
			break;
			
		case "MysticCats":
			
			Lable1.text = "Fixed WILD reel in free games";
			Lable2.text = "Extra free games feature";
			Lable3.text = string.Empty;
			
			break;
			
		case "WolfMoon":
			
			Lable1.text = "Fixed WILD reel in free games";
			Lable2.text = "Extra free games feature";
			Lable3.text = string.Empty;
			
			break;
			
		// WildSafari2, BonjourParis, HattersTrick2 and RioCanival4 each have their own text, and
		// only WildSafari2 fills the third label.
		case "WildSafari2":
			
			Lable1.text = "Expanding WILD feature";
			Lable2.text = "Spot-A-Zebra bonus game";
			Lable3.text = "Win up to 10 free games";
			
			break;
			
		case "BonjourParis":
			
			Lable1.text = "Random WILD Changer feature";
			Lable2.text = "Fixed WILD reel in free games";
			Lable3.text = string.Empty;
			
			break;
			
		case "HattersTrick2":
			
			Lable1.text = "Hatter's Tea Party bonus game";
			Lable2.text = "Wheel bonus feature";
			Lable3.text = string.Empty;
			
			break;
			
		case "RioCanival4":

			Lable1.text = "Expanding WILD feature";
			Lable2.text = "Wheel bonus feature";
			Lable3.text = string.Empty;
			
			break;

		// WitchWays, DiamondQueen, Mermaid3 and AlohaBeach each have unique text. The first three
		// count free spins, and AlohaBeach shows no cap at all.
		case "WitchWays":
			
			Lable1.text = "Replicating Reel feature";
			Lable2.text = "Stewing Bubble bonus feature";
			Lable3.text = "Win up to 15 free spins";
			
			break;
			
		case "DiamondQueen":
			
			Lable1.text = "Crack A Safe bonus game";
			Lable2.text = "Collection bonus feature";
			Lable3.text = "Win up to 8 free spins";
			
			break;
			
		case "Mermaid3":
			
			Lable1.text = "Giant symbol for bigger wins";
			Lable2.text = "Win up to 10 free spins";
			Lable3.text = string.Empty;
			
			break;

		case "AlohaBeach":
			
			Lable1.text = "Collection feature";
			Lable2.text = "Replicating Reel feature";
			Lable3.text = string.Empty;
			
			break;

		// Reached for any unlisted name or a null name, and it leaves all three labels empty.
		default:
			
			Lable1.text = string.Empty;
			Lable2.text = string.Empty;
			Lable3.text = string.Empty;
			
			break;
		}
	}
}
