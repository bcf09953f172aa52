/*
 * Places pooled dot objects along the aim from the launcher toward a touch point. DrawLinePoints
 * recolors the dots for the current bubble and hides the previous line. It then raycasts to the
 * nearest bubble or border and, when the shoot-line shop prop is in use, casts one reflected ray.
 * Each segment is split into dots spaced pointDiameter plus betweenDis apart. The hit positions
 * and the two lists of claimed dots are shared fields that HiddenAllLinePoints resets, so every
 * call rebuilds the line from scratch.
 */
using UnityEngine;
using System.Collections;

public class DrawLinePoint : MonoBehaviour
{
	private float betweenDis = 0.16f;
	private float pointDiameter = 0.16f;
	public GameObject[] allLinePoints;
	public SpriteRenderer[] allPointsRenders;
	public Texture2D[] colorTextures;
	/// <summary>
	/// Looked up on the first draw; a zero vector means it has not been found yet.
	/// </summary>
	private Vector3 shootOriginPos = Vector3.zero;
	private ArrayList firstPointsArr;
	private ArrayList secondPointsArr;
	private TouchManager touchManager;
	private float anglesAbs = 5f;
	private float oldDegrees;
	private float newDegrees;
	private bool isDrawLine = false;
	private int shownColor = -1;

	private Vector3 firstColliderPos = Vector3.zero;
	/// <summary>
	/// Stays zero when no bounce is found, and CountNeedPoints treats zero as meaning there is no
	/// second segment.
	/// </summary>
	private Vector3 sencondColliderPos = Vector3.zero;

	private Vector3 drawDir = Vector3.zero;
	/// <summary>
	/// Cap on first-segment dots when the shoot-line prop is not in use.
	/// </summary>
	private const int limitShootPointNum = 15;

	// Use this for initialization
	void Start ()
	{
		firstPointsArr = new ArrayList ();
		secondPointsArr = new ArrayList ();

		foreach (GameObject tmpPoints in allLinePoints) {
			tmpPoints.SetActive (false);
		}
		// Supplies MaxCannonAngle, which clamps the aim direction.
		touchManager = GameObject.Find ("TouchLayer").GetComponent<TouchManager> ();
	}
	
	//绘制瞄准线
	public void DrawLinePoints (Vector3 touchWorPos)
	{
		ChangeTextureColor ();

		if (shootOriginPos == Vector3.zero)
			shootOriginPos = GameObject.Find ("PlayLayer/LogicParent/OtherContainer/PositionParent/StrikeObject").transform.position;
		
		// Must run before FindColliderPoints, because it clears the dot lists and hit positions
		// that the next steps fill.
		HiddenAllLinePoints ();
		//找到碰撞点
		FindColliderPoints (touchWorPos);
		
		//计算所需瞄准点数
		CountNeedPoints ();
		
		//绘制开始的瞄准点
		DrawPreParePoints ();
	}

	private void ChangeTextureColor ()
	{
		// Bubble types map one lower into colorTextures, so type 1 uses index 0; every renderer
		// gets a newly created sprite when the colour changes.
		int currentColor = (int)StrikeManager.Instance.GetCurrentBubbleType () - 1;
		if (currentColor < colorTextures.Length && currentColor != shownColor) {
			shownColor = currentColor;
			Texture2D currentTexture = colorTextures [currentColor];
			foreach (SpriteRenderer renders in allPointsRenders) {
				renders.sprite = Sprite.Create (currentTexture, new Rect (0, 0, currentTexture.width, currentTexture.height), new Vector2 (0.5f, 0.5f));
			}
		}
	}

	public void HiddenAllLinePoints ()
	{
		foreach (GameObject obj in firstPointsArr) {
			obj.SetActive (false);
		}
		foreach (GameObject obj in secondPointsArr) {
			obj.SetActive (false);
		}

		firstPointsArr.Clear ();
		secondPointsArr.Clear ();
		// Zeroed so that a draw finding no bounce leaves no stale second segment.
		firstColliderPos = Vector3.zero;
		sencondColliderPos = Vector3.zero;
	}

	private bool IsReDrawLine (Vector3 touchWorPos)
	{
		newDegrees = Vector3.Angle (shootOriginPos, touchWorPos);
		if (isDrawLine == false) {
			oldDegrees = newDegrees;
			return true;
		}
		
		if (Mathf.Abs (newDegrees - oldDegrees) > anglesAbs) {
			oldDegrees = newDegrees;
			return true;
		}
		return false;
	}

	private void FindColliderPoints (Vector3 touchPos)
	{
		Vector3 dir = (touchPos - shootOriginPos).normalized;
		// Z is zeroed so the ray runs in the play plane.
		dir = new Vector3 (dir.x, dir.y, 0);
		int xSign = dir.x < 0 ? -1 : 1;
		float angle = Vector3.Angle (Vector3.up, dir);
		// Aim past the limit is clamped to the maximum angle on the same side; with a limit of 80
		// and a leftward touch, dir becomes (-sin 80, cos 80), about (-0.985, 0.174).
		if (angle > touchManager.MaxCannonAngle) {
			dir.x = xSign * Mathf.Sin (Mathf.Deg2Rad * touchManager.MaxCannonAngle);
			dir.y = Mathf.Cos (Mathf.Deg2Rad * touchManager.MaxCannonAngle);
		}
		RaycastHit[] raycast = Physics.RaycastAll (shootOriginPos, dir, 20f);

		int firstIndexHitOBj = 0;
		// Zero means no candidate yet. The index starts at 0, so if no hit matches the filter, the
		// first raw hit is still used when the ray hit anything.
		float minDistance = 0;

		//第一次预判
		for (int i = 0; i < raycast.Length; i++) {
			RaycastHit hit = raycast [i];

			GameObject obj = hit.collider.gameObject;
			if (obj.tag == "Play Object" || obj.name == "LeftBorder" || obj.name == "RightBorder" || obj.name == "TopPanelSprite") {
				float tempDis = Vector3.Distance (shootOriginPos, hit.point); 
				if (minDistance == 0) {
					minDistance = tempDis;
					firstIndexHitOBj = i;
				} else if (minDistance > tempDis) {
					minDistance = tempDis;
					firstIndexHitOBj = i;
				} 
			}
		}

		// This is false only when the ray hit nothing, which leaves firstColliderPos at zero.
		if (raycast.Length > firstIndexHitOBj) {
			RaycastHit firstHit = raycast [firstIndexHitOBj];

			// A bubble ends the line here, and so does any wall hit when the shoot-line prop is
			// not in use.
			firstColliderPos = firstHit.point;
		
			//直接返回，有条件求第二个碰撞点 消除道具
			if ((firstHit.collider.gameObject.tag == "Play Object") || !UserInstanse.GetInstance ().IsUsedKindProp (SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE)) {
				return;
			}

			//如果方向是向下，则碰到底部区域墙壁不进行反射
			dir = Vector3.Reflect (dir, firstHit.normal).normalized;
			// A bounce heading downward gets no second segment.
			if (dir.y < 0) {
				return;
			}

			Vector3 firstSegment = firstColliderPos - shootOriginPos;
			float distance = 0.3f;
			float cosXValue = firstSegment.x;
			float cosYValue = firstSegment.y;
			// This reduces to distance*y/x of the first segment, the vertical drop for a 0.3
			// horizontal step back along it; for x 2 and y 4 it is 0.6, so the start moves 0.3
			// toward x = 0 and 0.6 down.
			float tmpValue = firstSegment.y - (cosXValue - distance) * cosYValue / cosXValue;

			if (firstColliderPos.x > 0) {
				firstColliderPos = new Vector3 (firstColliderPos.x - distance, firstColliderPos.y - Mathf.Abs (tmpValue), firstColliderPos.z);
			} else {
				firstColliderPos = new Vector3 (firstColliderPos.x + distance, firstColliderPos.y - Mathf.Abs (tmpValue), firstColliderPos.z);
			}

			// A value of -1 means nothing matched, which leaves sencondColliderPos at zero.
			int sencondInedxHitObj = -1;
			minDistance = 0;

			// Runs the same nearest-hit search as the first cast, measured from the adjusted
			// bounce start.
			RaycastHit[] sencodeRaycast = Physics.RaycastAll (firstColliderPos, dir, 20f);
			for (int i = 0; i < sencodeRaycast.Length; i++) {
				RaycastHit hit = sencodeRaycast [i];
				GameObject obj = hit.collider.gameObject;
				if (obj.tag == "Play Object" || obj.name == "LeftBorder" || obj.name == "RightBorder" || obj.name == "TopPanelSprite") {
					float tempDis = Vector3.Distance (firstColliderPos, hit.point); 
					if (minDistance == 0) {
						minDistance = tempDis;
						sencondInedxHitObj = i;
					} else if (minDistance > tempDis) {
						minDistance = tempDis;
						sencondInedxHitObj = i;
					} 
				}
			}

			if (sencondInedxHitObj >= 0) {
				RaycastHit sencondHit = sencodeRaycast [sencondInedxHitObj];
				sencondColliderPos = sencondHit.point;
			}
		}
	}

	private void CountNeedPoints ()
	{
		float firstDistanece = Vector3.Distance (shootOriginPos, firstColliderPos);
		float tmpDis = pointDiameter + betweenDis;
		// Truncated, so at 0.32 per dot a hit 3.0 away gives 9 dots; dots past the pool size are
		// dropped.
		int firstNumber = (int)(firstDistanece / tmpDis);

		for (int i = 0; i < firstNumber; i++) {
			if (allLinePoints.Length > i)
				firstPointsArr.Add (allLinePoints [i]);
		}

		//如果有计算第二个碰撞点
		if (sencondColliderPos != Vector3.zero) {
			// The second segment takes pool dots from index firstNumber onward, so the two lists
			// never share a dot.
			float sencondDistance = Vector3.Distance (firstColliderPos, sencondColliderPos);
			int secondNumber = (int)(sencondDistance / tmpDis);
			for (int i=firstNumber; i<firstNumber + secondNumber; i++) {
				if (i < allLinePoints.Length) {
					secondPointsArr.Add (allLinePoints [i]);
				}
			}
		}
	}

	//绘制计算出的瞄准点
	private void DrawPreParePoints ()
	{
		float xDis = pointDiameter + betweenDis;
		if (firstPointsArr.Count > 0) {
			// addX and addY split one dot spacing along the angle to the first hit.
			float r = Mathf.Atan2 (firstColliderPos.y - shootOriginPos.y, firstColliderPos.x - shootOriginPos.x);
			float addX = (xDis) * Mathf.Cos (r);
			float addY = (xDis) * Mathf.Sin (r);

			int usePointNum = 0;
			for (int i = 0; i < firstPointsArr.Count; i++) {
				GameObject tmpObj = firstPointsArr [i] as GameObject;
				tmpObj.SetActive (true);
				// Dot i sits i+1 spacings out, so no dot lands on the launcher itself.
				tmpObj.transform.position = new Vector3 (shootOriginPos.x + addX * (i + 1), shootOriginPos.y + addY * (i + 1), shootOriginPos.z);
			
				if (!UserInstanse.GetInstance ().IsUsedKindProp (SHOP_PROP_TYPE.SHOP_PROP_SHOOTLINE_TYPE)) {
					usePointNum++;
					// Without the prop, this return ends all drawing once 15 dots are placed.
					if (usePointNum >= limitShootPointNum) {
						return;
					}
				}
			}
		}

		if (secondPointsArr.Count > 0) {
			Vector3 secondDir = sencondColliderPos - firstColliderPos;
			float addR = Mathf.Atan2 (secondDir.y, secondDir.x);
			float secondAddX = (xDis) * Mathf.Cos (addR);
			float secondAddY = (xDis) * Mathf.Sin (addR);
			for (int i = 0; i < secondPointsArr.Count; i++) {
				GameObject tmpObj = secondPointsArr [i] as GameObject;
				tmpObj.SetActive (true);
				// Bounce dots step out from the adjusted bounce start, not from the raw wall hit.
				tmpObj.transform.position = new Vector3 (firstColliderPos.x + secondAddX * (i + 1), firstColliderPos.y + secondAddY * (i + 1), firstColliderPos.z);
			}
		}
	}
}
