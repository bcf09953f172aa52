/*
 * Shows the combo count and bonus score, and destroys its object once ShowTime seconds pass
 * without a refresh. ShowNextExtraScore resets that timer, while ShowCorrectExtraScore only sets
 * the text.
 */
using UnityEngine;

public class ComboScript : MonoBehaviour
{

	public UILabel TimesLabel;
	public UILabel ScoreLabel;
	
	private float countTime;
	
	public float ShowTime = 2.0f;

	// Use this for initialization
	void Start ()
	{
	}
	
	
	void Update ()
	{
		countTime += Time.deltaTime;
		
		if (countTime > ShowTime) {
			Destroy (gameObject);
		}
	}


	public void ShowCorrectExtraScore (int times, int score)
	{
		TimesLabel.text = "+" + times;
		ScoreLabel.text = "+" + score;
	}
	
	public void ShowNextExtraScore (int times, int score)
	{
		countTime = 0;
		
		TimesLabel.text = "+" + times;
		ScoreLabel.text = "+" + score;
	}
	

}
