/*
 * Confirmation dialog whose owner assigns optional callbacks; CloseDlgButton runs closeBtnDelegate
 * if it is set, then destroys the dialog.
 */
using UnityEngine;

public class TipDeblockDlg : MonoBehaviour
{
    public delegate void MakeSureBtnDelegate();
    public delegate void CloseBtnDelegate();
    public MakeSureBtnDelegate makeSureBtnDelegate;
    public CloseBtnDelegate closeBtnDelegate;

    public void MakeSureButton()
    {

    }

    void makeSuerDelegate() {
        Debug.Log("TipDeblockDlg  ------ 关卡激活------- 成功");
        if (makeSureBtnDelegate != null) {
            makeSureBtnDelegate();
        }
        
        Destroy(this.gameObject);
    }

    void deleteDelegate() {
        Debug.Log("TipDeblockDlg  ------ 关卡激活------- 失败 -  未作任何操作");
    }
    public void CloseDlgButton() {
        // A null delegate is skipped, so the close button still destroys the dialog when no
        // callback was assigned.
        if (closeBtnDelegate != null) {
            closeBtnDelegate();
        }
        Destroy(this.gameObject);
    }
}
