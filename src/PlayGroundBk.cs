/*
 * Sets up the play-field background for the level the player chose: it loads the centre ground
 * sprite, the base sprite and the top and bottom textures named in that level's GroundInfo from
 * Resources, and scales the background to a fixed 768-unit width. CreateBkGround instead builds
 * the ground from a numbered prefab, with an extra top piece for ground index 4.
 */
using UnityEngine;

public class PlayGroundBk : MonoBehaviour {

	public SpriteRenderer groundSprite;
	public SpriteRenderer bottomSprite;
	public UITexture topTexture;
	public UITexture bottomTexture;
	public Transform bgTransform;
	/// <summary>
	/// Local offsets for prefab pieces from CreateBkGround: the top piece sits 6.4 up, and the
	/// ground sits 1 back on z.
	/// </summary>
	private Vector3 topVec = new Vector3(0, 6.4f, 0);
	private Vector3 bkVec = new Vector3(0, 0, 1);

	void Awake()
	{
	}

	void Start()
	{
		GroundInfo groundInfo = Configuration.GetCorrectGroundInfo (UserInstanse.GetInstance ().GetChooseBarrIndex ());
		/* config center bg*/
		groundSprite.sprite = CreateCorrectSprite(groundInfo.groundName);
		float sceneHeight = groundSprite.sprite.texture.height;
		float sceneWidth = groundSprite.sprite.texture.width;
		float heightScale = Screen.height / sceneHeight;
		float widthScale = Screen.width / sceneWidth;
		// The uniform scale comes only from the texture width: a 1024-pixel-wide ground gives
		// 768/1024 = 0.75 on all three axes. heightScale feeds only the log line.
		widthScale = 768f / sceneWidth;
		Debug.Log (">>>>>>>>>> original scale:" + bgTransform.localScale.x);
		Debug.Log (">>>>>>>>>>>>> bg : [" + sceneHeight + "X" + sceneWidth + "]\n>>>>>>>>>>>>> screen : [" + Screen.height + "X" + Screen.width + "]\n" + ">>>>>>>>>>>>> scale : [" + heightScale + "X" + widthScale + "]\n" + ">>>>>>>>>>>>> width : " + (sceneWidth * widthScale * heightScale));
		bgTransform.localScale = new Vector3(widthScale, widthScale, widthScale);

		bottomSprite.sprite = CreateCorrectSprite(groundInfo.taiziName);

		/* top and bottom item*/
		topTexture.mainTexture = CreateCorrectTexture (groundInfo.topName);
		bottomTexture.mainTexture = CreateCorrectTexture (groundInfo.bottomName);
	}

	Sprite CreateCorrectSprite(string file)
	{
		string path = "Animal_PlayScene/Animal_PlaySceneImage/Animal_Image_PlayGD/" + file;
		Texture2D theTex = Resources.Load(path, typeof(Texture2D)) as Texture2D;
		// A missing texture yields a null sprite rather than an exception from Sprite.Create.
		if(theTex == null)
		{
			return null;
		}
		// The pivot is set at the sprite's centre, and the rect covers the whole texture.
		return Sprite.Create(theTex, new Rect(0.0f, 0.0f, theTex.width, theTex.height), new Vector2(0.5f, 0.5f));
	}

	/// <summary>
	/// Returns null when nothing loads at the path; the UITexture then gets no texture.
	/// </summary>
	Texture CreateCorrectTexture(string file)
	{
		string path = "Animal_PlayScene/Animal_PlaySceneImage/AnimalPlayUIKeepRes/xinUI/test/" + file;
		return Resources.Load(path, typeof(Texture))as Texture;
	}
	private void CreateBkGround()
	{
		ExtraInfo extraInfo = Configuration.GetExtraInfoByBarrIndex (UserInstanse.GetInstance ().GetChooseBarrIndex ());
		if (extraInfo != null) {
			string groundResourcesName = "Prefabs/PlayScenePerfabs/" + "GroundSprite";
			// The prefab name ends with the ground index, so index 2 loads
			// "Prefabs/PlayScenePerfabs/GroundSprite2".
			groundResourcesName = groundResourcesName + extraInfo.groundIndex;
			GameObject groundPrefabObj = Resources.Load (groundResourcesName) as GameObject;
			GameObject cloneGroudObj = GameObject.Instantiate (groundPrefabObj) as GameObject;
			cloneGroudObj.transform.parent = this.transform;
			cloneGroudObj.transform.localPosition = bkVec;	

			if (extraInfo.groundIndex == 4) {
				/* add top */
				GameObject topObj = Resources.Load ("Prefabs/PlayScenePerfabs/" + "TopSpriteParent") as GameObject;
				GameObject cloneTopObj = GameObject.Instantiate (topObj) as GameObject;
				cloneTopObj.transform.parent = this.transform;
				cloneTopObj.transform.localPosition = topVec;
			}
		}
	}

}
