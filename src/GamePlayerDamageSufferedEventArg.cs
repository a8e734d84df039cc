using System;

//--
// Payload of GamePlayerEventManager.gamePlayerDamageSufferedEvents: who was hit, by whom, and how hard
//--
public class GamePlayerDamageSufferedEventArg : EventArgs {

	public GamePlayer damageSuffererPlayer;
	public GamePlayer damageDealerPlayer;
	public int damageAmount;

	public GamePlayerDamageSufferedEventArg(GamePlayer sufferer, GamePlayer dealer, int damage)
	{
		damageSuffererPlayer = sufferer;
		damageDealerPlayer = dealer;
		damageAmount = damage;
	}
}
