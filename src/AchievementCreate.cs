/*
 * Awake builds the achievement list: one prefab row per catalogue entry, parented here at unit
 * scale, with localized title, description and completion date. Completed achievements get their
 * own sprite and an active Buttons child; the rest keep the prefab's sprite.
 */
using UnityEngine;

public class AchievementCreate : MonoBehaviour {
    
	public GameObject prefab;

	bool isCreated = true;
	// Use this for initialization
	void Awake ()
	{
		if ( isCreated ) {

			int i = 0;

			foreach (var achievement in AchievementControl.Achievements) {

				//adicionando o item na lista
				GameObject achieve = (GameObject)Instantiate(prefab);
				achieve.transform.parent = transform;
				achieve.transform.localScale = Vector3.one;

				UISprite sprite = achieve.GetComponent<UISprite>();
				UILabel title = achieve.transform.FindChild("LabelTitulo").GetComponent<UILabel>();
				UILabel description = achieve.transform.FindChild("LabelDescricao").GetComponent<UILabel>();
				UILabel date = achieve.transform.FindChild("LabelData").GetComponent<UILabel>();
				UI2DSprite disabled = achieve.GetComponentInChildren<UI2DSprite>();
				
				title.text = achievement.Value.Name;
				description.text = achievement.Value.Description;
				date.text = AchievementControl.GetFormattedStringdate(achievement.Key);
				
				if ( AchievementControl.IsAchievementCompleted(achievement.Key) ) 
				{
					sprite.spriteName = achievement.Value.SpriteName;
					achieve.transform.FindChild("Buttons").gameObject.SetActive(true);
				}

				// Anchors the row to the parent, then clears the top and bottom targets so the
				// row's y position can be set by hand below.
				sprite.SetAnchor(transform);
				sprite.bottomAnchor.target = null;
				sprite.topAnchor.target = null;

				// Stacks rows downward: row i moves by i times (row height plus inner sprite
				// height). For example, heights 100 and 20 put row 2 at 240 units below the first
				// row.
				if ( i != 0 )
				{
					Vector3 pos = sprite.transform.localPosition;
					pos.y -= ( sprite.height + disabled.height ) * i;
					sprite.transform.localPosition = pos;
				}

				i++;
			}
		}

		isCreated = false;
	}
}
