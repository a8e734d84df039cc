/*
 * Callers report a hit through gamePlayerSufferedDamage and a death through gamePlayerDied. Each
 * raises its event with the affected player as sender and does nothing while no handler is
 * subscribed.
 */
using System;

//--
// Singleton that passes game player damage and death on to every listener
//--
public class GamePlayerEventManager {

	private static readonly GamePlayerEventManager instance = new GamePlayerEventManager();

	public event EventHandler gamePlayerDamageSufferedEvents;
	public event EventHandler gamePlayerDeathEvents;

	private GamePlayerEventManager()
	{
	}

	//
	// Singleton instance
	//
	public static GamePlayerEventManager Instance
	{
		get
		{
			return instance;
		}
	}

	public void gamePlayerSufferedDamage(GamePlayer sufferer, GamePlayer dealer, int damage)
	{
		// Read once into a local so the null test and the call use the same handler list.
		EventHandler handler = gamePlayerDamageSufferedEvents;
		if (handler != null)
		{
			handler(sufferer, new GamePlayerDamageSufferedEventArg(sufferer, dealer, damage));
		}
	}

	public void gamePlayerDied(GamePlayer deadPlayer)
	{
		EventHandler handler = gamePlayerDeathEvents;
		if (handler != null)
		{
			handler(deadPlayer, EventArgs.Empty);
		}
	}
}
