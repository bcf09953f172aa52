/*
 * Polls the UIButton state every frame, scaling the transform to scaleVector while pressed and
 * back to one on hover or on returning to normal.
 */
using UnityEngine;

public class NGUISpriteScale : MonoBehaviour
{
    private UIButton myButton;
    /// <summary>
    /// Set in the Inspector; the default of one means pressing shows no change.
    /// </summary>
    public Vector3 scaleVector = Vector3.one;
    private bool isRevert = false;
    void Start()
    {
        myButton = GetComponent<UIButton>();
    }

    void Update()
    {
        switch (myButton.state)
        {
            case UIButtonColor.State.Pressed:
                isRevert = false;
                transform.localScale = scaleVector;
                break;

            case UIButtonColor.State.Normal:
                // isRevert makes the reset in the normal state happen once, so scale changes made
                // while normal are not overwritten every frame.
                if (!isRevert)
                {
                    isRevert = true;
                    transform.localScale = Vector3.one;
                }
                break;

            case UIButtonColor.State.Hover:
                isRevert = true;
                transform.localScale = Vector3.one;
                break;

            // A disabled button keeps whatever scale it already had.
            case UIButtonColor.State.Disabled:
                break;
            
            default:
                break;
        }
    }
}
