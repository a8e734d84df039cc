/*
 * Sets up one fixed battle stage on top of the shared GameStageScene base. When the scene starts,
 * the base setup runs first and the player is turned toward a fixed point. The stage info then
 * comes either from the player's saved record for a run already cleared at the chosen difficulty,
 * or from the stage data with that difficulty applied. Next it builds thirteen enemy waves across
 * battle areas one to six, two or three per area, all at level 13, and hands each to the base
 * class with its area number. Last, it registers one boss in area six; per-frame work is left to
 * the base class.
 */
using System.Collections.Generic;

/// <summary>
/// Stage twelve's scene: it fixes the stage ID and the enemy layout, and leaves the battle flow to
/// GameStageScene through the base methods and fields it calls (player, gameStageInfo,
/// getStageDifficultyMode and the two add methods).
/// </summary>
public class GameStage12 : GameStageScene
{
    /// <summary>
    /// Adds nothing to the base constructor; all stage setup waits for Start, when the scene is
    /// running.
    /// </summary>
    public GameStage12() : base()
    {

    }

    /// <summary>
    /// Builds the whole stage in one pass. The order is stage info first, then enemies by battle
    /// area, then the boss. Each wave is a fresh list filled by short loops, one loop per monster
    /// type, so a loop's bound is how many of that type the wave holds.
    /// </summary>
    protected override void Start()
    {
        // Runs before anything else here, so whatever the base scene prepares in Start is in place
        // before player, gameStageInfo and the add methods are used below.
        base.Start();

        // Turns the player toward a fixed point given in world coordinates before any wave is set
        // up; the vector is passed as written.
        player.rotateToFaceLocation(new UnityEngine.Vector3(-0.0f, 0.0f, -1.0f));

        // Game Stage info

        // Get this session's game stage info.

        string stageID = GameStageInfoManager.gameStage12ID;
		// The difficulty is read once and reused for the saved-record check, the saved-record
		// fetch and the fresh info. All three therefore refer to the same mode, even if the value
		// could change between calls.
		GameDifficultyMode stageDifficultyMode = getStageDifficultyMode();
        // Both the stage ID and the difficulty are passed. The check and the fetch in the first
        // branch therefore look up the same saved record, and a clear at one difficulty is only
        // consulted for that same difficulty.
        bool stageCompleted = player.characterInfoSave.hasPlayerCompletedGameStage(stageID, stageDifficultyMode);
        if (stageCompleted == true)
        {
            // A cleared level starts from a copy of the player's saved record, so what was earned
            // on the earlier run carries into this session.
            gameStageInfo = player.characterInfoSave.getCompletedGameStageWithID(stageID, stageDifficultyMode);
        }
        else
        {
            // A level not yet cleared starts from a copy of the stage data, which holds no
            // difficulty of its own.
            gameStageInfo = GameStageInfoManager.Instance.getGameStageInfoForStageID(stageID);
			// Without this line the fresh stage info would keep whatever difficulty the stage
			// data held, not the one chosen for this session.
			gameStageInfo.stageDifficultyMode = stageDifficultyMode;
        }

        // Reset all the properties in the game stage class that have not been unlocked.
        gameStageInfo.resetGameStageInfoPropertiesToDefault();

        // Add one wave of enemies that will appear during battle area 1.
        int monsterLevel = 13; // Brave mode max level.

        // First wave for area 1, three enemies: Dark Knights in groups 1 and 8, and one Strong
        // Jungle Troll in group 1. Every enemy in this method, the boss included, gets the same
        // monsterLevel of 13 whatever difficulty was chosen.
        List<GameStageBattleAreaEnemyInfo> enemiesFirstWaveList = new List<GameStageBattleAreaEnemyInfo>();
        // Where a loop reads groupIndices[i], element i gives that enemy's group, so the loop
        // bound must not exceed the array length or the read throws. Here 2 iterations read 1,
        // then 8.
        for (int i = 0; i < 2; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            int[] groupIndices = new int[] { 1, 8 };
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, groupIndices[i]);
            enemiesFirstWaveList.Add(enemy);
        }
        for (int i = 0; i < 1; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
            // Among the regular enemies, only Jungle Trolls are set to Strong in this stage. The
            // other types and the boss keep whatever strength the constructor gives them.
            enemy.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
            enemiesFirstWaveList.Add(enemy);
        }
        // Hands the finished list to the base class for battle area 1. The second argument is the
        // area number, not a wave index.
        addEnemyWaveToAppearAtBattleAreaNumber(enemiesFirstWaveList, 1);

        // Add one wave of enemies that will appear during battle area 1.
        List<GameStageBattleAreaEnemyInfo> enemiesSecondWaveList = new List<GameStageBattleAreaEnemyInfo>();
        // Second wave for area 1, three enemies: one Dark Knight in group 1, one Strong Jungle
        // Troll in group 1 and one Magic Tortoise in group 2.
        for (int i = 0; i < 1; ++i)
        {
            int[] groupIndices = new int[] { 1, 8 };
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, groupIndices[i]);
            enemiesSecondWaveList.Add(enemy);
        }
        for (int i = 0; i < 1; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
            enemy.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
            enemiesSecondWaveList.Add(enemy);
        }
        for (int i = 0; i < 1; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 2);
            enemiesSecondWaveList.Add(enemy);
        }
        // Area 1 now has two waves, registered in the order of these calls. Moving a call changes
        // which list is handed over first.
        addEnemyWaveToAppearAtBattleAreaNumber(enemiesSecondWaveList, 1);

        // Add one wave of enemies that will appear during battle area 2.
        List<GameStageBattleAreaEnemyInfo> enemiesThirdWaveList = new List<GameStageBattleAreaEnemyInfo>();
        // Third wave, the first for area 2, four enemies: a Dark Knight in group 4, two Strong
        // Jungle Trolls in group 1 and a Magic Tortoise in group 1.
        for (int i = 0; i < 1; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            int[] groupIndices = new int[] { 4, 8 };
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, groupIndices[i]);
            enemiesThirdWaveList.Add(enemy);
        }
        for (int i = 0; i < 2; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
            enemy.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
            enemiesThirdWaveList.Add(enemy);
        }
        for (int i = 0; i < 1; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
            enemiesThirdWaveList.Add(enemy);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemiesThirdWaveList, 2);

        // Add one wave of enemies that will appear during battle area 2.
        List<GameStageBattleAreaEnemyInfo> enemiesFourthWaveList = new List<GameStageBattleAreaEnemyInfo>();
        // Fourth wave, area 2, five enemies: three Strong Jungle Trolls in group 1 and two Magic
        // Tortoises, both in group 2, since the group is a constant here rather than read from an
        // array.
        for (int i = 0; i < 3; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
            enemy.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
            enemiesFourthWaveList.Add(enemy);
        }
        for (int i = 0; i < 2; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 2);
            enemiesFourthWaveList.Add(enemy);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemiesFourthWaveList, 2);

        // Add one wave of enemies that will appear during battle area 3.
        List<GameStageBattleAreaEnemyInfo> enemiesFifthWaveList = new List<GameStageBattleAreaEnemyInfo>();
        // Fifth wave, the first of three for area 3, five enemies: Dark Knights in groups 1 and 4,
        // a Lava Leaper in group 1, and Magic Tortoises in groups 1 and 2.
        for (int i = 0; i < 2; ++i)
        {
            int[] groupIndices = new int[] { 1, 4 };
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, groupIndices[i]);
            enemiesFifthWaveList.Add(enemy);
        }
        for (int i = 0; i < 1; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
            enemiesFifthWaveList.Add(enemy);
        }
        for (int i = 0; i < 2; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            int[] groupIndices = new int[] { 1, 2 };
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, groupIndices[i]);
            enemiesFifthWaveList.Add(enemy);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemiesFifthWaveList, 3);

        // Add one wave of enemies that will appear during battle area 3.
        List<GameStageBattleAreaEnemyInfo> enemiesSixthWaveList = new List<GameStageBattleAreaEnemyInfo>();
        for (int i = 0; i < 0; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            int[] groupIndices = new int[] { 1, 4, 8 };
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, groupIndices[i]);
            enemiesSixthWaveList.Add(enemy);
        }
        // Sixth wave, area 3: five Lava Leapers, all in group 1, which makes it the only wave here
        // built from a single monster type.
        for (int i = 0; i < 5; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
            enemiesSixthWaveList.Add(enemy);
        }
        for (int i = 0; i < 0; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            int[] groupIndices = new int[] { 2, 2 };
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, groupIndices[i]);
            enemiesSixthWaveList.Add(enemy);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemiesSixthWaveList, 3);

        // Add one wave of enemies that will appear during battle area 3.
        List<GameStageBattleAreaEnemyInfo> enemiesSeventhWaveList = new List<GameStageBattleAreaEnemyInfo>();
        // Seventh wave, the last for area 3, five enemies: three Strong Jungle Trolls in group 1
        // and Magic Tortoises in groups 1 and 2.
        for (int i = 0; i < 3; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
            enemy.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
            enemiesSeventhWaveList.Add(enemy);
        }
        for (int i = 0; i < 2; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            int[] groupIndices = new int[] { 1, 2 };
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, groupIndices[i]);
            enemiesSeventhWaveList.Add(enemy);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemiesSeventhWaveList, 3);


       
		// Add one wave of enemies that will appear during battle area 4.
		List<GameStageBattleAreaEnemyInfo> enemiesEighthWaveList = new List<GameStageBattleAreaEnemyInfo>();
		// Eighth wave, the first for area 4, three enemies: two Strong Jungle Trolls and one Lava
		// Leaper, all in group 1.
		for (int i = 0; i < 2; ++i)
		{
			GameStageMonsterType type =  GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
			enemy.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			enemiesEighthWaveList.Add(enemy);
		}
		for (int i = 0; i < 1; ++i)
		{
			GameStageMonsterType type =  GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
			enemiesEighthWaveList.Add(enemy);
		}
		addEnemyWaveToAppearAtBattleAreaNumber(enemiesEighthWaveList, 4);

		// Add one wave of enemies that will appear during battle area 4.
		List<GameStageBattleAreaEnemyInfo> enemiesNinethWaveList = new List<GameStageBattleAreaEnemyInfo>();
		for (int i = 0; i < 0; ++i)
		{
			GameStageMonsterType type =  GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
			GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
			enemiesNinethWaveList.Add(enemy);
		}
		// The ninth wave for area 4 is the only place this stage uses the plain Troll type,
		// distinct from Jungle Troll: two of them, in groups 1 and 7. With the two Strong Jungle
		// Trolls that follow, the wave holds four enemies.
		for (int i = 0; i < 2; ++i)
		{
			int[] groupIndices = new int[] { 1, 7 };
			GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeTroll;
			GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, groupIndices[i]);
			enemiesNinethWaveList.Add(enemy);
		}
		for (int i = 0; i < 2; ++i)
		{
			GameStageMonsterType type =  GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
			enemy.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			enemiesNinethWaveList.Add(enemy);
		}
		addEnemyWaveToAppearAtBattleAreaNumber(enemiesNinethWaveList, 4);
        
        // Add one wave of enemies that will appear during battle area 5.
        List<GameStageBattleAreaEnemyInfo> enemiesTenthWaveList = new List<GameStageBattleAreaEnemyInfo>();
        // Tenth wave, the first for area 5, seven enemies, the largest count alongside area 6's
        // first wave: Dark Knights in groups 1, 4 and 8, two Strong Jungle Trolls in group 1, and
        // Magic Tortoises in groups 1 and 2.
        for (int i = 0; i < 3; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            int[] groupIndices = new int[] { 1, 4, 8 };
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, groupIndices[i]);
            enemiesTenthWaveList.Add(enemy);
        }
        for (int i = 0; i < 2; ++i)
        {
			GameStageMonsterType type =  GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
			enemy.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			enemiesTenthWaveList.Add(enemy);
        }
        for (int i = 0; i < 2; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            int[] groupIndices = new int[] { 1, 2 };
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, groupIndices[i]);
            enemiesTenthWaveList.Add(enemy);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemiesTenthWaveList, 5);
        
        // Add one wave of enemies that will appear during battle area 5.
        List<GameStageBattleAreaEnemyInfo> enemiesEleventhWaveList = new List<GameStageBattleAreaEnemyInfo>();
        // Eleventh wave, area 5, five enemies. With 2 iterations the Dark Knights take groups 1
        // and 4, followed by a Lava Leaper and two Strong Jungle Trolls, all in group 1.
        for (int i = 0; i < 2; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            int[] groupIndices = new int[] { 1, 4, 4, 8 };
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, groupIndices[i]);
            enemiesEleventhWaveList.Add(enemy);
        }
        for (int i = 0; i < 1; ++i)
        {
			GameStageMonsterType type =  GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
			enemiesEleventhWaveList.Add(enemy);
        }
        for (int i = 0; i < 2; ++i)
        {
			GameStageMonsterType type =  GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
			enemy.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			enemiesEleventhWaveList.Add(enemy);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemiesEleventhWaveList, 5);

        
        // Add one wave of enemies that will appear during battle area 6.
        List<GameStageBattleAreaEnemyInfo> enemiesFifthCombinedWaveList = new List<GameStageBattleAreaEnemyInfo>();
        // First wave for area 6. Despite the list's name it matches the tenth wave enemy for
        // enemy: three Dark Knights in groups 1, 4 and 8, two Strong Jungle Trolls and two Magic
        // Tortoises in groups 1 and 2, seven in all.
        for (int i = 0; i < 3; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            int[] groupIndices = new int[] { 1, 4, 8 };
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, groupIndices[i]);
            enemiesFifthCombinedWaveList.Add(enemy);
        }
        for (int i = 0; i < 2; ++i)
        {
			GameStageMonsterType type =  GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
			enemy.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			enemiesFifthCombinedWaveList.Add(enemy);
        }
        for (int i = 0; i < 2; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeMagicTortoise;
            int[] groupIndices = new int[] { 1, 2 };
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, groupIndices[i]);
            enemiesFifthCombinedWaveList.Add(enemy);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemiesFifthCombinedWaveList, 6);

        // Add one wave of enemies that will appear during battle area 6.
        List<GameStageBattleAreaEnemyInfo> enemiesSixthCombinedWaveList = new List<GameStageBattleAreaEnemyInfo>();
        // Second wave for area 6, the same make-up as the eleventh: Dark Knights in groups 1 and
        // 4, one Lava Leaper and two Strong Jungle Trolls, five in all.
        for (int i = 0; i < 2; ++i)
        {
            GameStageMonsterType type = GameStageMonsterType.kGameStageMonsterTypeDarkKnight;
            int[] groupIndices = new int[] { 1, 4, 4, 8 };
            GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, groupIndices[i]);
            enemiesSixthCombinedWaveList.Add(enemy);
        }
        for (int i = 0; i < 1; ++i)
        {
			GameStageMonsterType type =  GameStageMonsterType.kGameStageMonsterTypeLavaLeaper;
			GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
			enemiesSixthCombinedWaveList.Add(enemy);
        }
        for (int i = 0; i < 2; ++i)
        {
			GameStageMonsterType type =  GameStageMonsterType.kGameStageMonsterTypeJungleTroll;
			GameStageBattleAreaEnemyInfo enemy = new GameStageBattleAreaEnemyInfo(this, type, monsterLevel, 1);
			enemy.monsterStrength = MonsterStrength.kMonsterStrengthStrong;
			enemiesSixthCombinedWaveList.Add(enemy);
        }
        addEnemyWaveToAppearAtBattleAreaNumber(enemiesSixthCombinedWaveList, 6);

        // Bosses.
        GameStageBattleAreaEnemyInfo boss = new GameStageBattleAreaEnemyInfo(this, GameStageMonsterType.kGameStageMonsterTypeHydraBoss, monsterLevel, 4);
        // The Hydra boss is built like any other enemy, at level 13 in group 4. It is registered
        // through its own method for area 6 rather than inside a wave list, after both of that
        // area's waves have been added. The final argument is passed through to the base class
        // unchanged.
        addBossToAppearAtBattleAreaNumber(boss, 6, 2);

    }

    // Update is called once per frame
    protected override void Update ()
    {
        // Adds nothing to the base scene's per-frame work; the waves, areas and boss set up in
        // Start are driven from there.
        base.Update();

    }
}
