/*
 * Shows the three current missions, their completion markers and the level bar, and picks Play or
 * Back depending on whether the game has ended. Setup is deferred: Start and OnEnable set
 * needInit, and Update runs init only once MissionsControl.Instance exists, so the screen still
 * fills in if it appears before the missions controller. OnEnable also saves mission progress.
 * When the "PlayAgain" preference is 1, Start clears it and sends OnClick to the Play button, so
 * the game restarts without a press.
 */
using UnityEngine;

public class MissionsScreen : MonoBehaviour {

	private GameObject MissionsText;
	private GameObject Number;
	private UILabel levelLabel;
	private UI2DSprite levelBarSprite;
	public Transform PlayButton;

	private bool needInit = false;

	// Use this for initialization
	void Start () {
		needInit = true;

		// The flag is cleared before the click is sent, so each setting of it triggers one
		// restart.
		if(PlayerPrefs.GetInt("PlayAgain", 0) == 1)
		{
			PlayerPrefs.SetInt("PlayAgain", 0);
			PlayButton.SendMessage("OnClick");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(MissionsControl.Instance != null && needInit)
		{
			init();
			needInit = false;
		}
	}

	void OnEnable() {
		needInit = true;
		if(MissionsControl.Instance != null)
		{
			MissionsControl.Instance.SaveProgress();
		}
	}

	private void init()
	{		
		MissionsText = transform.FindChild("Labels").gameObject.transform.FindChild("Missions").gameObject;
		Number = transform.FindChild("Sprites").transform.FindChild("Number").gameObject;
		levelLabel = transform.FindChild("Labels").FindChild("Level").GetComponent<UILabel>();
		levelBarSprite = transform.FindChild("Sprites").FindChild("LevelBar").FindChild("Frente").GetComponent<UI2DSprite>();

		if(GameControl.instance.endGame){
			transform.FindChild("Buttons").FindChild("Play").gameObject.SetActive(false);
			transform.FindChild("Buttons").FindChild("Back").gameObject.SetActive(true);
		}else{
			transform.FindChild("Buttons").FindChild("Play").gameObject.SetActive(true);
			transform.FindChild("Buttons").FindChild("Back").gameObject.SetActive(false);
		}

		refreshValues();
	}

	private void refreshValues()
	{
		UILabel[] textos = new UILabel[3];

		//textos missions
		for(int i = 0; i < 3; i++)
		{
			// Mission labels are children named "1" to "3". 1 + i + "" gives those names because
			// the integer addition runs before the string concatenation.
			textos[i] = MissionsText.transform.FindChild(1 + i + "").GetComponent<UILabel>();
			textos[i].text = MissionsControl.Instance.GetDescription(i);
			if(MissionsControl.Instance.IsCompleted(i))
			{
				textos[i].color = Color.gray;
			}else{
				textos[i].color = Color.white;
			}
		}
		
		//numbers
		int missionCount = 0;
		for(int i = 0; i < 3; i++)
		{
			if(MissionsControl.Instance.IsCompleted(i))
			{
				missionCount++;

				Number.transform.FindChild(i+1 + "").GetComponentInChildren<UILabel>().text = "";
				Number.transform.FindChild(i+1 + "").GetComponent<UISprite>().spriteName = "indicador_missions_verde";
				// Turning the sprite off and then on makes its components get OnDisable and
				// OnEnable again on every refresh.
				Number.transform.FindChild(i+1 + "").transform.FindChild("Sprite").gameObject.SetActive(false);
				Number.transform.FindChild(i+1 + "").transform.FindChild("Sprite").gameObject.SetActive(true);
			}else{
				Number.transform.FindChild(i+1 + "").GetComponentInChildren<UILabel>().text = "" + (i+1);
				Number.transform.FindChild(i+1 + "").GetComponent<UISprite>().spriteName = "indicador_missions";
				Number.transform.FindChild(i+1 + "").transform.FindChild("Sprite").gameObject.SetActive(false);
			}
		}

		//level bar
		levelLabel.text = Localization.Get("MISSIONS_LEVEL").Replace("{level}",MissionsControl.Instance.Level.ToString());
		// The fill is the completed fraction: two missions done gives 2/3f, about 0.67. The 3f
		// keeps this from being integer division.
		levelBarSprite.fillAmount = missionCount/3f; 
	}

	public void startGame() {
		if(GameControl.instance.endGame) {
			return;
		}
		
		transform.parent.FindChild("HUD").gameObject.SetActive(true);
		transform.parent.FindChild("Labels").transform.FindChild("GO").gameObject.SetActive(true);
	}  
}
