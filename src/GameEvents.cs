/*
 * Declares GameEvent subclasses: most are empty markers, and the rest carry values either fixed by
 * a constructor or, for server replies, set through public fields after creation.
 */
using System;
using UnityEngine;
using Soomla.Store;

// The events raised on the Events bus, with the values their listeners read.

public class MatchOverEvent : GameEvent { }

public class GameStartedEvent : GameEvent { }

public class GoalScoredEvent : GameEvent
{
	public GameObject player;
	public ScoreTime scoreTime;

	public GoalScoredEvent(GameObject player, ScoreTime scoreTime)
	{
		this.player = player;
		this.scoreTime = scoreTime;
	}
}

public class GoalConcededEvent : GameEvent { }

public class ShotFiredEvent : GameEvent
{
	public bool byPlayer;

	public ShotFiredEvent(bool byPlayer)
	{
		this.byPlayer = byPlayer;
	}
}

public class ShotOnGoalEvent : GameEvent { }

public class TackleEvent : GameEvent { }

public class SaveEvent : GameEvent { }

/// <summary>
/// Both values are stored as given; nothing here ties amountAdded to newCoins. GBUpdatedEvent holds
/// the same pair of values.
/// </summary>
public class CoinsUpdatedEvent : GameEvent
{
	public int newCoins;
	public int amountAdded;

	public CoinsUpdatedEvent(int newCoins, int amountAdded)
	{
		this.newCoins = newCoins;
		this.amountAdded = amountAdded;
	}
}

public class CoinsUpdateCompletedEvent : GameEvent { }

public class GBUpdatedEvent : GameEvent
{
	public int newGB;
	public int amountAdded;

	public GBUpdatedEvent(int newGB, int amountAdded)
	{
		this.newGB = newGB;
		this.amountAdded = amountAdded;
	}
}

public class GBUpdateCompletedEvent : GameEvent { }

/// <summary>
/// Unlike the coin and GB events, this one holds only the change, not a new total.
/// </summary>
public class XPUpdatedEvent : GameEvent
{
	public int xpChange;

	public XPUpdatedEvent(int xpChange)
	{
		this.xpChange = xpChange;
	}
}

public class XPUpdateCompletedEvent : GameEvent { }

/// <summary>
/// The trophy index is a float, where the other counters in these events are ints.
/// </summary>
public class TrophyIndexUpdatedEvent : GameEvent
{
	public float trophyIndex;

	public TrophyIndexUpdatedEvent(float trophyIndex)
	{
		this.trophyIndex = trophyIndex;
	}
}

public class EnergyUpdatedEvent : GameEvent
{
	public bool fillUpEnergy;

	public EnergyUpdatedEvent(bool fillUpEnergy)
	{
		this.fillUpEnergy = fillUpEnergy;
	}
}

/// <summary>
/// The time travels as a string, already formatted by whoever raises the event.
/// </summary>
public class TimerUpdatedEvent : GameEvent
{
	public string newTime;

	public TimerUpdatedEvent(string newTime)
	{
		this.newTime = newTime;
	}
}

/// <summary>
/// Holds references to the store's VirtualGood and UpgradeVG objects, while TrainingCompletedEvent
/// below carries ids as strings plus a player index.
/// </summary>
public class SkillUpgradedEvent : GameEvent
{
	public VirtualGood skill;
	public UpgradeVG currentUpgrade;

	public SkillUpgradedEvent(VirtualGood skill, UpgradeVG currentUpgrade)
	{
		this.skill = skill;
		this.currentUpgrade = currentUpgrade;
	}
}

public class TrainingCompletedEvent : GameEvent
{
	public int playerIndex;
	public string goodId;
	public string currentUpgradeId;

	public TrainingCompletedEvent(int playerIndex, string goodId, string currentUpgradeId)
	{
		this.playerIndex = playerIndex;
		this.goodId = goodId;
		this.currentUpgradeId = currentUpgradeId;
	}
}

/// <summary>
/// Both names are carried, so a listener can still match on the old name after the change.
/// </summary>
public class TeamNameUpdatedEvent : GameEvent
{
	public string oldTeamName;
	public string newTeamName;

	public TeamNameUpdatedEvent(string oldTeamName, string newTeamName)
	{
		this.oldTeamName = oldTeamName;
		this.newTeamName = newTeamName;
	}
}

public class IAPStoreInitialized : GameEvent { }

public class CCreditsUpdatedEvent : GameEvent { }

public class CTicketsUpdatedEvent : GameEvent { }

/// <summary>
/// A server reply: the request's echo and the reply as JSON.
/// </summary>
public class LBUpdateReceivedEvent : GameEvent
{
	/// <summary>
	/// There is no constructor: whoever raises the event sets these fields, and any left unset stay
	/// null or 0.
	/// </summary>
	public string leaderboardId;
	public string range;
	public int offset;
	public int limit;
	public JSONObject response;
}

public class TLBUpdateReceivedEvent : GameEvent
{
	public string tournamentId;
	/// <summary>
	/// If it is left unset, date keeps DateTime's default value, DateTime.MinValue.
	/// </summary>
	public DateTime date;
	public JSONObject response;
}

public class JoinTournamentCompletedEvent : GameEvent
{
	public string tournamentId;
	public JSONObject response;
}

public class eTournamentScoreSubmittedEvent : GameEvent
{
	public string tournamentId;
}

public class eTournamentsListReceivedEvent : GameEvent
{
	/// <summary>
	/// These reply events keep the whole JSON reply, and reading fields from it is left to
	/// listeners.
	/// </summary>
	public JSONObject json;
}

public class PagaLinkCompletedEvent : GameEvent
{
	public JSONObject json;
}

public class PayWithPagaCompletedEvent : GameEvent
{
	public JSONObject json;
}

public class PagaOneTimeTokenReceivedEvent : GameEvent
{
	public JSONObject json;
}
