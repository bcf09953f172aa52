/// <summary>
/// On PlayFinish, shows the correct-diamond label, then destroys its own GameObject.
/// </summary>
public class MoneyEffect : UnityEngine.MonoBehaviour {
	private void Start() {
	}

	private void PlayFinish() {
		PlayUIScript.Instance.ShowCorrectDiamondLabel();
		UnityEngine.Object.Destroy(this.gameObject);
	}
}
