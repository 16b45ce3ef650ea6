/*
 * Fills a wiki list at startup with one row per enemy of the group chosen by this object's name,
 * each row instantiated from prefab. A row shows the enemy sprite from a sibling atlas, and if the
 * enemy's tip has been seen, its localized texts with speed and toughness stars. Otherwise it
 * shows a black silhouette, locked text and no stars. Each row is stacked below the one before it.
 */
using UnityEngine;

public class WikiDisplay : MonoBehaviour {
	private bool isCreated = true;
	
	public GameObject prefab;
	
	private int runnerWikiPos;
	
	void Awake () {
		// Matches by substring, and a name matching none of the three keeps the default group 0.
		if (name.Contains ("oot")) { //distinguish levels
			runnerWikiPos = 0;
		}else if (name.Contains ("irate")) {
			runnerWikiPos = 1;
		}else if (name.Contains ("edieval")) {
			runnerWikiPos = 2;
		}
		
		if (isCreated) {
			int i = 0;
			foreach (string runner in WikiControl.getList(runnerWikiPos)) {
				GameObject go = (GameObject)Instantiate(prefab);
				go.transform.parent = this.transform;
				go.transform.localScale = Vector3.one;
			
				UISprite img = go.transform.FindChild("SpriteEnemy").GetComponent<UISprite>();

				UILabel titulo 		= go.transform.FindChild("LabelTitulo").GetComponent<UILabel>();
				UILabel subtitulo 	= go.transform.FindChild("LabelSubTitulo").GetComponent<UILabel>();
				UILabel descricao 	= go.transform.FindChild("LabelDescricao").GetComponent<UILabel>();

				// go's parent is this object, so the atlas is read from this object's Atlas child.
				UIAtlas runnerAtlas = go.transform.parent.FindChild("Atlas").GetComponent<UIAtlas>();
				
				img.atlas = runnerAtlas;
				img.spriteName = runner;

				if(PlayerPrefs.GetInt("shownEnemyTip_"+runner)==1){
					titulo.text = Localization.Get(runner.ToUpper()+"_NAME");
					subtitulo.text = Localization.Get(runner.ToUpper()+"_LATINNAME");
					descricao.text = Localization.Get(runner.ToUpper()+"_DESCRIPTION");
				}else{
					titulo.text = Localization.Get("WIKI_LOCKED_NAME");
					subtitulo.text = string.Empty;
					// The level named in the locked text comes from this object's name; a list
					// object named pirates looks up LEVEL_SELECT_PIRATES.
					descricao.text = Localization.Get("WIKI_LOCKED_DESCRIPTION").Replace("{level}","\n"+Localization.Get("LEVEL_SELECT_"+go.transform.parent.name.ToUpper()));
					img.color=Color.black;
				}

				GameObject[] stars = new GameObject[3];
				//Setting speed stars
				for(int x=0;x<3;x++){
					stars[x]=go.transform.FindChild("LabelSpeed").gameObject.transform.FindChild("Star"+(x+1)).gameObject.transform.FindChild("ON").gameObject;;
				}
				int nstars=3	;
				int rating=WikiControl.getSpeed(runner);
				// Ratings 0-2 light that many stars and anything else lights all three, so a speed
				// of 2 turns off only the third star's ON child.
				if(rating==0) { nstars=0; } else if(rating==1) { nstars=1; } else if(rating==2) { nstars=2; }
				if(PlayerPrefs.GetInt("shownEnemyTip_"+runner)==0){ nstars=0;}
				for(int x=nstars;x<3;x++){
					stars[x].SetActive(false);
				}
				
				//Setting toughtness stars
				for(int x=0;x<3;x++){
					stars[x]=go.transform.FindChild("LabelToughness").gameObject.transform.FindChild("Star"+(x+1)).gameObject.transform.FindChild("ON").gameObject;;
				}
				nstars=3	;
				rating=WikiControl.getToughness(runner);
				if(rating==0) { nstars=0; } else if(rating==1) { nstars=1; } else if(rating==2) { nstars=2; }
				if(PlayerPrefs.GetInt("shownEnemyTip_"+runner)==0){ nstars=0;}
				for(int x=nstars;x<3;x++){
					stars[x].SetActive(false);
				}
				
				UIWidget widget = go.transform.GetComponent<UIWidget>();
				widget.SetAnchor(transform.parent);
				widget.bottomAnchor.target = null;
				widget.topAnchor.target = null;
				widget.leftAnchor.target = null;
				widget.rightAnchor.target = null;
				
				// Each row starts at this object's position, then row i moves down by i row
				// heights; with a height of 150 the third row sits 300 lower.
				go.transform.position = transform.position;

				if (i != 0) {
					Vector3 pos = widget.transform.localPosition;
					pos.y -= widget.height * i;
					widget.transform.localPosition = pos;
				}
				i++;
			}
			
			isCreated = false;
		}
	}
	
}
