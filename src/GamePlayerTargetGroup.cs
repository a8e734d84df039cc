/// <summary>The enemy team (monsters and stage attackables) is one value under three names.</summary>
public enum GamePlayerTargetGroup
{
	kTargetMonsters,
	kTargetHeroes,
	kTargetMonsterBattleTraps,
	kTargetAllPlayers,
	kTargetAllEnemy = kTargetMonsters,
	kTargetsEnemies = kTargetMonsters,
}
