/*
 * Shows and grants the reward for each newly reached mission level. Every enable runs init, which
 * reloads the rewards table and resets the sprites and the level bar. FindRewards then shows and
 * applies the reward, and a coroutine fills the bar. The "NeedShowNewLevel" preference counts
 * level-ups still to show, with the earlier levels shown first. Continue lowers the count and
 * re-runs init; on the last one it opens the game-over screen or the store and hides this screen.
 */
using UnityEngine;
using System.Collections;

public class RewardScreen : MonoBehaviour {

	private UILabel Title;
	private UILabel SubTitle;
	private UILabel Reward;
	private UILabel Level;
	private GameObject Cannon;
	private GameObject Coins;
	private GameObject Slot;

	private UI2DSprite levelBar;
	private GameObject EfeitoFinal;

	public RewardsInfo rewardsInfo;

	// Every showing, the first included, runs init once here; FindRewards gives the reward as
	// well as showing it.
	void OnEnable () {	
		init();
	}

	/// <summary>
	/// Adds 0.04 every 0.1 s, so an empty bar fills in about 25 steps, roughly 2.5 s. It then sets
	/// the fill to exactly 1 and shows the final effect.
	/// </summary>
	private IEnumerator AnimaLevelBar()
	{
		while(levelBar.fillAmount < 1)
		{
			levelBar.fillAmount += 0.04f;
			yield return new WaitForSeconds(0.1f);
		}

		levelBar.fillAmount = 1;
		EfeitoFinal.SetActive(true);
	}
	
	private void init()
	{	
		// Rebuilt on every init, so each showing reads the rewards_info text resource again.
		rewardsInfo = new RewardsInfo((TextAsset)Resources.Load("rewards_info", typeof(TextAsset)));

		Transform TransformLabels = transform.FindChild("Labels");
		//labels
		Title = TransformLabels.FindChild("Title").GetComponent<UILabel>();
		SubTitle = TransformLabels.FindChild("SubTitle").GetComponent<UILabel>();
		Reward = TransformLabels.FindChild("Reward").GetComponent<UILabel>();

		//sprites
		Transform TransformSprites = transform.FindChild("Sprites");
		Cannon = TransformSprites.FindChild("Cannon").gameObject;
		Cannon.SetActive(false);
		Coins = TransformSprites.FindChild("Coins").gameObject;
		Coins.SetActive(false);
		Slot = TransformSprites.FindChild("Slot").gameObject;
		Slot.SetActive(false);


		//level bar
		Level = transform.FindChild("LevelBar").FindChild("Level").GetComponent<UILabel>();
		levelBar = transform.FindChild("LevelBar").FindChild("Frente").GetComponent<UI2DSprite>();
		EfeitoFinal = transform.FindChild("LevelBar").FindChild("EfeitoFinal").gameObject;
		EfeitoFinal.SetActive(false);
		levelBar.fillAmount = 0;

		FindRewards();
		StartCoroutine("AnimaLevelBar");
	}
	
	public void FindRewards()
	{
		int level = MissionsControl.Instance.Level;

		int levelUpsToShow = PlayerPrefs.GetInt("NeedShowNewLevel", 0);

		// With 3 pending level-ups at level 7, level becomes 7 - 2 = 5. The oldest unshown level
		// comes first, and each Continue moves one level closer to the current one.
		if(levelUpsToShow > 1) { 
			level = level - (levelUpsToShow - 1);
		}
	
		foreach(RewardInfo item in rewardsInfo.items.Values)
		{				
			// Levels are compared as strings, so table keys must be plain decimal numbers. When no
			// entry matches, nothing is shown or given.
			if(item.level.Equals(level.ToString()))
			{
				ShowReward(item.reward);
				DoReward(item.reward);
				return;
			}				
		}
	}

	public void Continue()
	{
		int levelUpsToShow = PlayerPrefs.GetInt("NeedShowNewLevel", 0);


		if(levelUpsToShow > 1)
		{
			levelUpsToShow--;
			PlayerPrefs.SetInt("NeedShowNewLevel", levelUpsToShow);
			// The object stays active here, so OnEnable will not fire; init is called directly to
			// show the next pending level.
			init();
		}else{
			PlayerPrefs.SetInt("NeedShowNewLevel", 0);

			if(GameControl.instance.endGame) {
				GameControl.instance.gameOverScreen.gameObject.SetActive(true);
			}else {
				GameControl.instance.Store.gameObject.SetActive(true);
			}
			
			gameObject.SetActive(false);
		}
	}
	
	
	//Text of the screen
	public void ShowReward(string reward)
	{
		Title.text = Localization.Get("MISSIONS_REWARD_TITLE");
		Title.text = Title.text.Replace("{level}", MissionsControl.Instance.Level.ToString());
		Level.text = Localization.Get("MISSIONS_LEVEL").Replace("{level}",MissionsControl.Instance.Level.ToString());

		if(reward.Contains("Coins"))
		{
			SubTitle.text = Localization.Get("MISSIONS_REWARD_WON");
			// Remove(0, 6) drops the first six characters, "Coins" and one more, leaving the
			// amount; for cannons Remove(0, 7) does the same for "Cannon".
			Reward.text = reward.Remove(0, 6) + Localization.Get("MISSIONS_REWARD_COINS");
			Reward.alignment = NGUIText.Alignment.Left;
			Reward.transform.localPosition = new Vector3(0f, -40f, 0f);
			Coins.SetActive(true);
		}else if (reward.Contains("Cannon"))
		{
			SubTitle.text = Localization.Get("MISSIONS_REWARD_UNLOCKED");
			Reward.text = Localization.Get("ITEM_NAME_CANNON_" + reward.Remove(0, 7).ToUpper());
			Reward.transform.localPosition = new Vector3(0f, -200f, 0f);
			
			Cannon.transform.GetComponent<UISprite>().spriteName = reward.Remove(0, 7).ToLower();
			Cannon.SetActive(true);
		}else if (reward.Equals("Slot_PW"))
		{
			Reward.text = Localization.Get("MISSIONS_REWARD_SLOT");
			Reward.transform.localPosition = new Vector3(0f, -200f, 0f);
			Slot.SetActive(true);
		}

	}

	//Give the reward
	public void DoReward(string reward)
	{
		if(reward.Contains("Coins")) {
			// Convert.ToInt32 throws FormatException if what is left after the prefix is not a
			// number.
			StoreInfo.Get().coinBalance += System.Convert.ToInt32(reward.Remove(0, 6));
		} else if(reward.Contains("Cannon")) {
			StoreInfo.Get().AcquireCannonItem(reward.Remove(0, 7));
		} else if(reward.Equals("Slot_PW")) {
			// Adds one slot, capped at MAX_POWERUP_SLOTS, so a slot reward at the cap grants
			// nothing.
			int maxPowerupSlots = StoreInfo.Get().availablePowerupSlots + 1;
			if(maxPowerupSlots > GameControl.MAX_POWERUP_SLOTS) {
				maxPowerupSlots = GameControl.MAX_POWERUP_SLOTS;
			}
			StoreInfo.Get().availablePowerupSlots = maxPowerupSlots;
		}
	}
}
