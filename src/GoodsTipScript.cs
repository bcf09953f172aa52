/*
 * Floats a reward tip upward and then removes it. StepTipContext starts a coroutine that, after a
 * short wait, fills the sprite and label from a "sprite,text" string. Update raises the object
 * every frame and destroys it after delayTime frames.
 */
using UnityEngine;
using System.Collections;

public class GoodsTipScript : MonoBehaviour
{
	//label
	//sprite
	public UILabel labelTip;
	public UISprite propSprite;
	
	private int countTime = 0;
	private float speed = 100;
	public int delayTime = 60;

	// Use this for initialization
	void Start()
	{
	
	}
	
	/// <summary>
	/// 开始渐变提示
	/// </summary>
	public void StepTipContext(string conent)
	{
		StartCoroutine(ShowGoodsTip(conent));
	}
	
	private IEnumerator ShowGoodsTip(string conent)
	{
		yield return new WaitForSeconds(0.01f);
		string[] items = conent.Split(new char[]{','});
		// Any text that does not split into exactly two parts on ',' destroys the tip instead of
		// showing it.
		if (items != null && items.Length == 2)
		{
			propSprite.spriteName = items[0];
			labelTip.text = items[1];
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// countTime counts frames, not seconds: with delayTime 60 the tip lives 60 frames, rising
		// speed × deltaTime units each frame.
		if (countTime < delayTime)
		{
			countTime++;
			Vector3 localPos = transform.localPosition;
			transform.localPosition = new Vector3(localPos.x, localPos.y + speed * Time.deltaTime, localPos.z);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
