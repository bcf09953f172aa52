/*
 * Splits a silk texture into two sprites that reach from this object's x position to the left and
 * right edges of a 7.68-unit screen. ShowSilkEffect removes the silk from BubbleGenerate's queue,
 * destroys it and asks for a check of bubbles that should drop.
 */
using UnityEngine;
using System.Collections;

public class RibandSilk : MonoBehaviour {

    private const float screenWidth = 7.68f;

    public GameObject LeftBoxcollideObject;
    public GameObject RightBoxcollideObject;
    
	
	void Start () {

        LoadTwoTexture();
	}
	
	void LoadTwoTexture()
    {
        float silkPosX = this.transform.position.x;
        // The texture must exist at this Resources path; otherwise the as-cast gives null and
        // reading its width throws.
        Texture2D srcTexture = Resources.Load("Animal_Perfabs/Animal_PlayScene/RibandUI/RibandSilk") as Texture2D;

        float textureWidth = srcTexture.width;
        float textureHeight = srcTexture.height;

        // World units become pixels at 100 per unit, Sprite.Create's default; at x 0 each side is
        // 3.84 units, a 384-pixel cut.
        float leftWidth = Mathf.Abs(-screenWidth / 2 - silkPosX) * 100;
        Sprite leftSprite = Sprite.Create(srcTexture, 
                                          new Rect(0, 0, leftWidth , textureHeight),
                                          new Vector2(1, 0.5f));

        SpriteRenderer leftRenderer = LeftBoxcollideObject.GetComponent<SpriteRenderer>();
        leftRenderer.sprite = leftSprite;


        float rightWidth = Mathf.Abs(screenWidth / 2 - silkPosX) * 100;
        Sprite rightSprite = Sprite.Create(srcTexture, 
                                           new Rect(0, 0, rightWidth , textureHeight),
                                           new Vector2(0f, 0.5f));
        SpriteRenderer rightRenderer = RightBoxcollideObject.GetComponent<SpriteRenderer>();
        rightRenderer.sprite = rightSprite;
    }

    public void ShowSilkEffect()
    {        
        BubbleGenerate.Instance.RibandDequeue();

        Destroy(this.gameObject);

        // Destroy takes effect at the end of the frame, and the drop check runs after the silk has
        // been dequeued.
        BubbleGenerate.Instance.CheckAllNeedDropBubble();
    }
	
	IEnumerator ShowTextureChange()
    {
        yield return null;
    }

    void ChangeTexture(SpriteRenderer tailorSp, Rect tailorRect, Vector2 tailorPivot)
    {
        Texture2D tailorTexure = tailorSp.sprite.texture;
        
		float textureHeight = tailorTexure.height;
        // Keeps the caller's x, y and width but uses the full texture height.
        tailorRect = new Rect(tailorRect.x,
                        tailorRect.y,
                        tailorRect.width,
                        textureHeight);
        
		Sprite tailorSprite = Sprite.Create(tailorTexure, tailorRect, tailorPivot);
        tailorSp.sprite = tailorSprite;
    }
}
