/*
 * Drives the row of story chest rewards on the world map from the current chapter's reward points.
 * updateWithPoints is the entry point: it caches the player, chapter, difficulty and point totals,
 * sets each chest's reached/claimed effects and threshold label, and fills the progress bar.
 * chestWasPressed depends on that cached state, so updateWithPoints must run before any chest
 * press. On a press it builds the chest's item list from a fixed table keyed by chapter, chest
 * number and difficulty. It then hands the list, the chest's threshold, the current points, the
 * claimed flag and the chest's image to the treasure reward HUD.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class WorldMapChestRewards : MonoBehaviour {

	public Text pointsTxt;
	/// <summary>
	/// Chest numbers come from list order, with the first entry as chest 1. Each entry must have
	/// children named "ClaimableVFX", "ClaimedVFX", "PointsReqTxt" and "ChestBtn", because both
	/// public methods look them up by name.
	/// </summary>
	public List<GameObject> chestRewardBtns;
	public Image bar;
	public WorldMapTreasureRewardHUD chestRewardHUD;
	/// <summary>
	/// rewardPoints, totalRewardPoints, playerInfo and displayedChapterNum are written only by
	/// updateWithPoints and read back when a chest is pressed. playerInfo stays null until that
	/// first update.
	/// </summary>
	private int rewardPoints = 0;
	private int totalRewardPoints = 0;
	private CharacterInformation playerInfo;
	private int displayedChapterNum;
	/// <summary>
	/// Stays Normal until updateWithPoints passes a mode. This is the mode used to look up rewards
	/// and claimed state when a chest is pressed.
	/// </summary>
	private GameDifficultyMode gameDifficultyMode = GameDifficultyMode.kGameDifficultyModeNormal;
	
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// The totals must be stored before the loop, since calculatePointsRequiredForChestNum reads
	/// totalRewardPoints from the field rather than from the parameter.
	/// </summary>
	public void updateWithPoints(int points, int totalPoints, CharacterInformation plyrInfo, int chapterNum, GameDifficultyMode diffMode){
		playerInfo = plyrInfo;
		rewardPoints = points;
		totalRewardPoints = totalPoints;
		displayedChapterNum = chapterNum;
		gameDifficultyMode = diffMode;
		// For example, 16 points out of 40 shows "16/40".
		pointsTxt.text = points + "/" + totalPoints;

		int visBarAmount = 0;
		int chestNum = 1;
		
		// chestNum runs 1, 2, 3, … in step with the list. It is used both for the threshold and
		// for the player's claimed-reward lookup.
		foreach(GameObject chestBtnObj in chestRewardBtns){
			int pointsReq = calculatePointsRequiredForChestNum (chestNum);
			
			GameObject claimableVfx = chestBtnObj.transform.Find("ClaimableVFX").gameObject;
			GameObject claimedVFX = chestBtnObj.transform.Find("ClaimedVFX").gameObject;
			
			
			// A chest whose threshold is reached shows exactly one effect: the claimed one if the
			// player already took it, otherwise the claimable one. A chest that is not yet reached
			// shows neither.
			if(points >= pointsReq){
				claimedVFX.SetActive(playerInfo.hasClaimedStoryChestReward(chestNum, chapterNum, diffMode));
				claimableVfx.SetActive(!playerInfo.hasClaimedStoryChestReward(chestNum, chapterNum, diffMode));
			}else{
				claimedVFX.SetActive(false);
				claimableVfx.SetActive(false);
			}
			
			// This local pointsTxt is the per-chest threshold label found on the button. It is not
			// the pointsTxt field that shows the overall total.
			Text pointsTxt = chestBtnObj.transform.Find("PointsReqTxt").GetComponent<Text>();
			pointsTxt.text = "" + pointsReq;

			// Only an exact hit on a threshold is recorded. If several chests share a threshold,
			// for example when the total is 0, the last matching chest wins.
			if(pointsReq == points){
				visBarAmount = chestNum;
			}

			chestNum ++;
		}

		// The four fill values are the same fractions used for the chest thresholds, so an exact
		// hit lines the bar end up with that chest. With a total of 40 and 16 points, chest 2
		// matches and the fill becomes 0.42.
		if(visBarAmount > 0){
			//chest fill amounts: 0.15, 0.42, 0.69, 1
			float[] chestFillAmounts = {0.15f, 0.42f, 0.69f, 1f};
			// visBarAmount is 1-based, so it is shifted down to index the four-entry table.
			bar.fillAmount = chestFillAmounts[visBarAmount - 1];
		}else{
			//If the points are not equal to exactly one chest requirement, then the bar needs to be filled accordingly
			bar.fillAmount = (float)points / (float)totalPoints;
		}
	}

	/// <summary>
	/// Uses the chapter, difficulty, player and points cached by the last updateWithPoints call,
	/// not live values.
	/// </summary>
	public void chestWasPressed(int chestNum){
        List<GameItem> rewardItemList = getChestRewardItemsForChestNum (chestNum, gameDifficultyMode);
        int pointsReq = calculatePointsRequiredForChestNum (chestNum);
		bool claimed = playerInfo.hasClaimedStoryChestReward(chestNum, displayedChapterNum, gameDifficultyMode);

		Image chestImg = null;
		int btnCheck = 1;

		// Walks the buttons in order to pick the ChestBtn image at position chestNum. If chestNum
		// is past the end of the list, chestImg stays null and is passed on as null.
		foreach(GameObject chestBtnObj in chestRewardBtns){
			GameObject chestBtn = chestBtnObj.transform.Find("ChestBtn").gameObject;

			if(btnCheck == chestNum){
				chestImg = chestBtn.GetComponent<Image>();
			}
			btnCheck ++;
		}

		chestRewardHUD.showTreasureRewardGUI (pointsReq, rewardPoints, chestNum, claimed, rewardItemList.ToArray(), chestImg);
	}
	
	/// <summary>
	/// Thresholds are 15%, 42% and 69% of the total for chests 1 to 3, truncated toward zero, and
	/// the full total for chest 4. With a total of 40 this gives 6, 16, 27 and 40. Any chest number
	/// other than 2, 3 or 4 gets the 15% value.
	/// </summary>
	private int calculatePointsRequiredForChestNum(int chestNum){
		int pointsReq = (int)((float)totalRewardPoints * 0.15f);
		
		if(chestNum == 2){
			pointsReq = (int)((float)totalRewardPoints * 0.42f);
		}
		
		if(chestNum == 3){
			pointsReq = (int)((float)totalRewardPoints * 0.69f);
		}
		
		if(chestNum == 4){
			pointsReq = totalRewardPoints;
		}

		return pointsReq;
	}

    /// <summary>
    /// Reward table lookup. The chapter comes from the cached displayedChapterNum field, and only
    /// the difficulty is a parameter. Names and quantities are parallel arrays, so index i of one
    /// belongs with index i of the other, and both must keep the same length.
    /// </summary>
    private List<GameItem> getChestRewardItemsForChestNum(int chestNum, GameDifficultyMode difficultyMode){
        string[]rewardItemNames = null;
		int[] itemQuantities = null;

		// Chapters 1 and 2 branch on chest number and then on difficulty. A difficulty with no
		// branch leaves both arrays null.
		if(displayedChapterNum == 1){
			if(chestNum == 1){
				if(difficultyMode == GameDifficultyMode.kGameDifficultyModeNormal){
		            rewardItemNames = new string[] {"Novice Boots", "Novice Rags", "Gem of Life", "Gold", "Combat Points"};
					itemQuantities = new int[]    {          1,             1,        1,          2000,          10                };
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeHard){
		            rewardItemNames = new string[] {"Great Boots", "Novice Ring", "Gem of Energy", "Pet Food", "Gold", "Combat Points"};
					itemQuantities = new int[] {          1,           1,             1,      5,            5000,          10        };
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeExpert){
		            rewardItemNames = new string[] {"Great Bracers", "Gem of Life", "Gem of Fortune", "Pet Food", "Pet Evolution Stone", "Gold", "Combat Points"};
					itemQuantities = new int[] {          1,           1,             1,              10,          1,             10000,     10        };
		        }
			}

            if(chestNum == 2){
                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeNormal){
		            rewardItemNames = new string[] {"Novice Arm Bandages", "Novice Helmet", "Gem of Life", "Gem of Strength", "Gold", "Combat Points"};
					itemQuantities = new int[] {          1,                    1,             1,          1,           7000,          15          };
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeHard){
		            rewardItemNames = new string[] {"Great Armour", "Gem of Life", "Gem of Energy", "Pet Food", "Pet Evolution Stone", "Gold", "Combat Points"};
					itemQuantities = new int[] {          1,           1,             1,             12,     1,                    12000,       15};
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeExpert){
		            rewardItemNames = new string[] {"Great Boots", "Gem of Fortune", "Gem of Strength", "Pet Food", "Pet Evolution Stone", "Gold", "Combat Points"};
					itemQuantities = new int[] {          1,           1,             1,                    18,              5,         18000,    15       };
		        }
			}

            if(chestNum == 3){
                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeNormal){
		            rewardItemNames = new string[] {"Novice Sword", "Novice Ring", "Gem of Life", "Pet Food", "Gold", "Crystals", "Combat Points" };
					itemQuantities = new int[] {          1,           1,               1,       8,           15000,     1,           20       };
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeHard){
		            rewardItemNames = new string[] {"Great Helmet", "Gem of Defence", "Pet Food", "Pet Evolution Stone", "Gold", "Crystals", "Combat Points" };
					itemQuantities = new int[] {          1,              1,             25,            6,       23000,     3,           20           };
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeExpert){
		            rewardItemNames = new string[] {"Epic Helmet", "Great Ring", "Gem of Strength", "Pet Food", "Pet Evolution Stone", "Gold", "Crystals", "Combat Points" };
					itemQuantities = new int[] {          1,           1,             1,                   40,            10,         30000,    5,    20    };
		        }
			}

            if(chestNum == 4){
                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeNormal){
						rewardItemNames = new string[] {"Great Sword", "Gem of Defence", "Gem of Recovery", "Pet Food", "Pet Evolution Stone", "Gold", "Crystals", "Combat Points" };
					itemQuantities = new int[] {          1,                1,                    1,             25,            8,             20000,     5,    25        };
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeHard){
		            rewardItemNames = new string[] {"Epic Armour", "Great Necklace", "Gem of Evasion", "Pet Food", "Pet Evolution Stone", "Gold", "Crystals", "Combat Points" };
					itemQuantities = new int[] {          1,            1,                 1,                 50,            12,         40000,     8,    25    };
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeExpert){
		            rewardItemNames = new string[] {"Demon Blade", "Gem of Strength", "Pet Food", "Pet Evolution Stone", "Pet Spiritstone", "Gold", "Crystals", "Combat Points" };
					itemQuantities = new int[] {          1,                1,          120,                  16,          2,                 65000,     15,    25       };
		        }
			}
		}else if (displayedChapterNum == 2){
			if(chestNum == 1){
                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeNormal){
		            rewardItemNames = new string[] {"Novice Sword", "Novice Necklace", "Pet Food", "Gold", "Combat Points" };
					itemQuantities = new int[] {          1,              1,            10,          20000,      10            };
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeHard){
		            rewardItemNames = new string[] {"Great Bracers", "Gem of Recovery", "Pet Food", "Pet Evolution Stone", "Gold", "Combat Points" };
					itemQuantities = new int[] {          1,              1,              20,         1,     25000,      10                   };
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeExpert){
		            rewardItemNames = new string[] {"Epic Armour", "Gem of Strength", "Gem of Energy", "Pet Food", "Pet Evolution Stone", "Gold", "Combat Points" };
					itemQuantities = new int[] {          1,           1,                 1,           30,                 1,           30000,         10        };
		        }
			}

            if(chestNum == 2){
                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeNormal){
		            rewardItemNames = new string[] {"Great Necklace", "Gem of Life", "Pet Food", "Pet Evolution Stone", "Gold", "Combat Points" };
					itemQuantities = new int[] {          1,                1,            20,             2,            35000,     15             };
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeHard){
		            rewardItemNames = new string[] {"Great Armour", "Gem of Energy", "Gem of Defence", "Pet Food", "Pet Evolution Stone", "Gold", "Combat Points" };
					itemQuantities = new int[] {          1,           1,               1,                30,           4,                42000,         15   };
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeExpert){
		            rewardItemNames = new string[] {"Epic Boots", "Gem of Fortune", "Gem of Strength", "Pet Food", "Pet Evolution Stone", "Gold", "Combat Points" };
					itemQuantities = new int[] {          1,           1,               1,                40,            7,             58000,      15        };
		        }
			}

            if(chestNum == 3){
                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeNormal){
		            rewardItemNames = new string[] {"Great Sword", "Gem of Defence", "Pet Food", "Pet Evolution Stone", "Gold", "Crystals", "Combat Points" };
					itemQuantities = new int[] {          1,             1,                 35,               4,               60000,      3,       20      };
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeHard){
		            rewardItemNames = new string[] {"Epic Helmet", "Gem of Fortune", "Pet Food", "Pet Evolution Stone", "Gold", "Crystals", "Combat Points" };
					itemQuantities = new int[] {          1,            1,              50,            7     ,          80000,       5,       20          };
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeExpert){
		            rewardItemNames = new string[] {"Epic Necklace", "Epic Ring", "Gem of Strength", "Pet Food", "Pet Evolution Stone", "Gold", "Crystals", "Combat Points" };
					itemQuantities = new int[] {          1,           1,           1,                    100,        10,             110000,     8,     20     };
		        }
			}

            if(chestNum == 4){
                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeNormal){
                    rewardItemNames = new string[] {"Epic Helmet", "Great Boots", "Gem of Defence", "Pet Food", "Pet Evolution Stone", "Gold", "Crystals", "Combat Points" };
					itemQuantities = new int[] {          1,           1,                    1,         50,                8,          100000,      8,     25     };
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeHard){
		            rewardItemNames = new string[] {"Epic Armour", "Epic Bracers", "Gem of Strength", "Pet Food", "Pet Evolution Stone", "Gold", "Crystals", "Combat Points" };
					itemQuantities = new int[] {          1,           1,            1,                80,              12,          160000,      15,    25        };
		        }

                if(difficultyMode == GameDifficultyMode.kGameDifficultyModeExpert){
		            rewardItemNames = new string[] {"Champion's Boots", "Gem of Regeneration", "Pet Food", "Pet Evolution Stone", "Pet Spiritstone", "Gold", "Crystals", "Combat Points" };
					itemQuantities = new int[] {          1,              1,                  140,               15,                   3,                250000,     20,        25            };
		        }
			}
		}else if (displayedChapterNum == 3){
			if(chestNum == 1){
	            rewardItemNames = new string[] {"Novice Boots", "Novice Helmet", "Dragon's Tooth", "Gold", "Crystals"};
				itemQuantities = new int[] {1,1,1,1000,5};
			}

			if(chestNum == 2){
	            rewardItemNames = new string[] {"Gem of Life", "Gem of Strength", "Pet Evolution Stone", "Pet Spiritstone", "Gold", "Crystals"};
				itemQuantities = new int[] {1,1,3,1,5000,8};
			}

			if(chestNum == 3){
	            rewardItemNames = new string[] {"Novice Boots", "Novice Helmet", "Pet Spiritstone", "Gold", "Crystals"};
				itemQuantities = new int[] {1,1,1,1000,5};
			}

			if(chestNum == 4){
	            rewardItemNames = new string[] {"Novice Boots", "Novice Helmet", "Dragon's Tooth", "Gold", "Crystals"};
				itemQuantities = new int[] {1,1,1,1000,5};
			}
		}else if (displayedChapterNum == 4){
			if(chestNum == 1){
			}

			if(chestNum == 2){
			}

			if(chestNum == 3){
			}

			if(chestNum == 4){
			}
		}


		List<GameItem> itemsList = new List<GameItem> ();

		// The null check in the loop condition is what turns an unmatched chapter, chest or
		// difficulty into an empty list instead of an exception.
		for(int i = 0; rewardItemNames != null && i < rewardItemNames.Length; i ++){
			string item = rewardItemNames[i];
			GameItem gameItem = GameItemManager.Instance.generateNewItemFromItemName(item);

			// A quantity of 1 leaves the generated item's own identicalNumberOfItems untouched.
			// Larger quantities overwrite it, for example "Gold" with 2000 gives one item whose
			// identicalNumberOfItems is 2000.
			if(itemQuantities[i] > 1){
				gameItem.identicalNumberOfItems = itemQuantities[i];
			}
			itemsList.Add(gameItem);
		}
		return itemsList;
	}

}
