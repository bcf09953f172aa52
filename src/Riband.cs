/*
 * Places two colliders and two cut sprites on either side of a one-bubble gap along a 7.6-unit
 * strip, with a flower sprite centred in the gap. AdjustColliderArea derives the lengths from a
 * bubble index and an optional half-bubble offset. TailorTexture then rebuilds each side's sprite
 * from its current texture.
 */
using UnityEngine;

public class Riband : MonoBehaviour {

	private const float boxColliderLength = 7.6f;
    private float bubbleDiameter;
    public GameObject leftCollider;
    public GameObject rightCollider;
    public SpriteRenderer leftSpriteRender;
    public SpriteRenderer rightSpriteRender;
    public GameObject flowerSpriteObject;

	void Start () {
	
	}

	
	public void AdjustColliderArea(bool ismargin,int index)
	{
        leftCollider.SetActive(true);
        rightCollider.SetActive(true);

        bubbleDiameter = BubbleGenerate.bubble_width;
		
		float margin = 0;
        if(ismargin)
        {
            margin = 0.5f;
        }

        // With bubble_width 0.76, index 2 and no margin, the left part spans 1.52 from -3.8 and is
        // centred at -3.04. The right part starts at -1.52, spans 5.32 and is centred at 1.14,
        // leaving the gap between -2.28 and -1.52.
        float leftLength = (index + margin) * bubbleDiameter;
        float leftLocX = -boxColliderLength/2;
        float leftCenterX = leftLocX + leftLength / 2;

        float rightLength = boxColliderLength - leftLength - bubbleDiameter;
        float rightLocX = leftLocX + leftLength + bubbleDiameter;
        float rightCenterX = rightLocX + rightLength / 2;
        
		Transform leftTransform = leftCollider.transform;
        // Scale is a fraction of the full strip, so it matches leftLength only if the collider
        // measures boxColliderLength at scale 1.
        float leftScaleX = leftLength/boxColliderLength ;
        leftTransform.localScale = new Vector3(leftScaleX, 1, 1);
        leftTransform.localPosition = new Vector3(leftCenterX, leftTransform.localPosition.y, leftTransform.localPosition.z);
		
		
		Transform rightTransform = rightCollider.transform;
        float rightScaleX = rightLength/boxColliderLength ;
        rightTransform.localScale = new Vector3(rightScaleX, 1, 1);
        rightTransform.localPosition = new Vector3(rightCenterX, rightTransform.localPosition.y, rightTransform.localPosition.z);

        //加载两个sprite 
        //左侧sprite,切割宽度  
        float adjustWidth = 0.2f;
        
        Rect leftRect = new Rect(0, 0,  leftLength + adjustWidth , 0);
        TailorTexture(leftSpriteRender, leftRect, new Vector2(1, 0.5f));

        // The right cut starts where the left one ends in the texture. A pivot x of 1 anchors the
        // left sprite's right edge, and 0 anchors the right sprite's left edge.
        Rect rightRect = new Rect(leftRect.width, 0, rightLength + adjustWidth, 0 );
        TailorTexture(rightSpriteRender, rightRect, new Vector2(0f, 0.5f));

         // This is the centre of the gap; in the example above, 2.5 × 0.76 − 3.8 = −1.9.
         flowerSpriteObject.transform.localPosition =
                                     new Vector3((index + 0.5f + margin) * bubbleDiameter - boxColliderLength / 2, 0, 0);

	}

    /// <summary>
    /// 对图片进行切割
    /// </summary>
    /// <param name="tailorSp">Tailor sp.</param>
    /// <param name="tailorRect">Tailor rect.</param>
    /// <param name="tailorPivot">Tailor pivot.</param>
    void TailorTexture(SpriteRenderer tailorSp, Rect tailorRect ,Vector2 tailorPivot)
    {
        Texture2D tailorTexure = tailorSp.sprite.texture;
        float textureHeight = tailorTexure.height;
        // Callers pass a height of 0, which is replaced here by the full texture height.
        tailorRect = new Rect(tailorRect.x, tailorRect.y, tailorRect.width , textureHeight);        
        Sprite tailorSprite = Sprite.Create(tailorTexure, tailorRect, tailorPivot);
        tailorSp.sprite = tailorSprite;

     }
}
