using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Empty component with no members.
/// </summary>
public class AllClass : MonoBehaviour
{
}

/// <summary>
/// One wrestler card. The catalogue (Resources/Wrestlers.json) holds one per Id; the player's cards are copies
/// with their own GenId, upgrades and rest time.
/// </summary>
[Serializable]
public class Wrestler
{
	public string Id;
	public string MyName;
	public int Level;
	public int GenId;
	public int UpgradeC;
	public int ExtraPower;
	public int IsSupport;
	public int Nation;
	public long TEC;
	public long SPD;
	public long STA;
	public long GEN;
	public int ResetTime;

	// The mean of the four stats, so a bonus of rate x 0.5 on each stat raises the rate by the %50 the card shows.
	public long GetRate()
	{
		return (TEC + SPD + STA + GEN) / 4;
	}

	/// <summary>
	/// Unix time at which the card's rest ends.
	/// </summary>
	public int GetResetTime()
	{
		return ResetTime;
	}

	/// <summary>
	/// The rest ends secs from now; -10 puts its end in the past, so the card is rested at once.
	/// </summary>
	public void SetResetTime(int secs)
	{
		ResetTime = LocalDataCtrl.ins.NowUnix + secs;
	}

	public void Clone(Wrestler src)
	{
		Id = src.Id;
		MyName = src.MyName;
		Level = src.Level;
		GenId = src.GenId;
		UpgradeC = src.UpgradeC;
		ExtraPower = src.ExtraPower;
		IsSupport = src.IsSupport;
		Nation = src.Nation;
		TEC = src.TEC;
		SPD = src.SPD;
		STA = src.STA;
		GEN = src.GEN;
		ResetTime = src.ResetTime;
	}
}

[Serializable]
public class Tecnique
{
	public string Id;
	public string Name;
	public int Level;
	public int Point;
	public int TecXp;
	public int NowPoint;
	public int NextPoint;

	Tecnique() { }

	public Tecnique(string id, int level, int point, string name)
	{
		Id = id;
		Level = level;
		Point = point;
		Name = name;
	}
}

/// <summary>
/// A coach power (p0 to p2) or the coach itself (c0 to c3). What a coach gives follows its level, as in
/// PowerPanel's coach table; Coach_Reward is set by that panel.
/// </summary>
[Serializable]
public class Power
{
	public string Id;
	public int Level;
	public int Percent;
	public int endtime;
	public int UpgradeCost;
	public int UpgradeTime;
	public bool InUpgrade;
	public int Coach_Reward;

	// By coach level; level 0 is no coach (training still passes on a tenth, as TrainPanel prices it).
	static readonly int[] CoachMatchCount = { 0, 1, 2, 2, 3, 3, 3, 3, 3, 3, 3 };
	static readonly int[] CoachRest = { 0, 10, 20, 25, 30, 35, 40, 45, 50, 60, 70 };
	static readonly int[] CoachTrain = { 10, 20, 25, 30, 35, 40, 50, 55, 60, 65, 70 };

	// The names PowerPanel gives the powers, and the coaches its upgrade captions name.
	static readonly Dictionary<string, string> Names = new Dictionary<string, string>
	{
		{ "p0", "فریاد مربی" }, { "p1", "بمب روحیه" }, { "p2", "شاه کش" },
		{ "c0", "محمد بنا" }, { "c1", "غلامرضا محمدی" }, { "c2", "جامبولانت تدیف" }, { "c3", "کوین جکسون" }
	};

	Power() { }

	public Power(string id, int level, int percent)
	{
		Id = id;
		Level = level;
		Percent = percent;
	}

	public string Name
	{
		get { return Names.ContainsKey(Id) ? Names[Id] : ""; }
	}

	public int Coach_NowMatchCount
	{
		get { return CoachMatchCount[Level]; }
	}

	public float Coach_Rest
	{
		get { return CoachRest[Level] / 100f; }
	}

	public float Coach_Train
	{
		get { return CoachTrain[Level] / 100f; }
	}
}

/// <summary>
/// A pack in a menu slot. endtime: 0 not started, later than now counting down, otherwise ready.
/// </summary>
[Serializable]
public class pack
{
	public int place;
	public int type;
	public int endtime;
}

[Serializable]
public class Singlet
{
	public int Id;
}

/// <summary>
/// One rank's league reward: coins and CardCount cards of CardLevel.
/// </summary>
[Serializable]
public class LeagueReward
{
	public int CoinCount;
	public int CardLevel;
	public int CardCount;
}

/// <summary>
/// A player's profile: the local player's (kept in PlayerPrefs) or a rival's, a training team's or a top-ten row.
/// </summary>
[Serializable]
public class User
{
	public PlayerPrefsEncrypt name, LogoId, level, id, coin, gem, Energy, Cup, Point, win, loss, xp, leagueLevel, CityLevel, CountryLevel, LastGetReward;
	public List<Wrestler> MyCards = new List<Wrestler>();
	public List<Wrestler> MyDeck = new List<Wrestler>();
	public List<Tecnique> MyTec = new List<Tecnique>();
	public List<Power> Mypower = new List<Power>();
	public List<pack> Mypack = new List<pack>();
	public List<Singlet> MySinglets = new List<Singlet>();
	public Power Coach = new Power("", 0, 0);

	public User() : this(false)
	{
	}

	public User(bool isLocal)
	{
		name = NewField("name", "", isLocal);
		LogoId = NewField("LogoId", "0", isLocal);
		level = NewField("level", "1", isLocal);
		id = NewField("id", "0", isLocal);
		coin = NewField("coin", "0", isLocal);
		gem = NewField("gem", "0", isLocal);
		Energy = NewField("Energy", "0", isLocal);
		Cup = NewField("Cup", "0", isLocal);
		Point = NewField("Point", "0", isLocal);
		win = NewField("win", "0", isLocal);
		loss = NewField("loss", "0", isLocal);
		xp = NewField("xp", "0", isLocal);
		leagueLevel = NewField("leagueLevel", "0", isLocal);
		CityLevel = NewField("CityLevel", "0", isLocal);
		CountryLevel = NewField("CountryLevel", "0", isLocal);
		LastGetReward = NewField("LastGetReward", "0", isLocal);
	}

	// Init reads PlayerPrefs even for a field that is not local, so only the local player's fields use it.
	PlayerPrefsEncrypt NewField(string key, string def, bool isLocal)
	{
		PlayerPrefsEncrypt f = new PlayerPrefsEncrypt(key, isLocal);
		if (isLocal)
			f.Init(def);
		else
			f.Set(def);
		return f;
	}

	public pack FindPack(int place)
	{
		return Mypack.Find(a => a.place == place);
	}
}

public enum MsgBoxType
{
	train, RestCoinNeed, finishpack, GrandPrize, mustupdate, CoinConvert
}

public enum Cureency_Type
{
	Coin = 0, Gem = 1, Energy = 2, Fanz = 3
}

public enum WrestlerLabel
{
	Common = 0, Pro = 1, UltraPro = 2, Legend = 3, UltraLegend = 4, Myth = 5
}

// Passed to PackOpenController.BuyPack: coin is the free common pack (-1).
public enum Licence_Type
{
	coin = -1
}
