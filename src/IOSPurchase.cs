/*
 * Bridges in-app purchases to native code through statically linked functions. init first sets up
 * the native proxy and then pairs each PAY_ constant with a store product code. buy later passes
 * only the numeric id, so that id should be one registered in init. The instance is created lazily
 * and kept in a static field.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class IOSPurchase : MonoBehaviour{

	public const int PAY_CHANG_WAN_DA_LI_BAO = 1;
	public const int PAY_CHUANG_GUAN_DA_LI_BAO = 2;
	public const int PAY_CHAO_ZHI_DA_LI_BAO = 3;
	public const int PAY_BU_CHONG_TI_LI = 4;
	public const int PAY_JIN_BI_200 = 5;
	public const int PAY_JIN_BI_500 = 6;
	public const int PAY_JIN_BI_1200 = 7;
	public const int PAY_JIN_BI_2500 = 8;
	public const int PAY_JIN_BI_5500 = 9;
	public const int PAY_LU_FEI_MIAO = 10;
	public const int PAY_GANG_TIE_MIAO = 11;

    /// <summary>
    /// "__Internal" binds these functions to native code linked into the app binary itself, as in
    /// iOS builds, not to a separate library.
    /// </summary>
    [DllImport ("__Internal")]
    extern static private void OC_CALL_InitProxy();
    
    [DllImport ("__Internal")]
    extern static private void  OC_CALL_RegisterProduct(int pId, string code);

	[DllImport ("__Internal")]
	extern static private void  OC_CALL_InitProduct(int pId);

    [DllImport ("__Internal")]
    extern static private void  OC_CALL_Pay(int pId);

    private static IOSPurchase instance = null;

    public static IOSPurchase getInstance()
    {
        if (instance == null)
        {
            instance = new IOSPurchase();
        }
        return instance;
    }

    public void init(){
        // The proxy is initialised before any product is registered.
        OC_CALL_InitProxy();
		OC_CALL_RegisterProduct(PAY_CHANG_WAN_DA_LI_BAO, "changwan1"); 			//常玩大礼包
		OC_CALL_RegisterProduct(PAY_CHUANG_GUAN_DA_LI_BAO, "chuangguan"); 		//闯关大礼包
		OC_CALL_RegisterProduct(PAY_CHAO_ZHI_DA_LI_BAO, "chaozhilibao"); 		//超值大礼包
		OC_CALL_RegisterProduct(PAY_BU_CHONG_TI_LI, "buchongtili"); 			//补充体力
		OC_CALL_RegisterProduct(PAY_JIN_BI_200, "200jinbi");					//金币200
		OC_CALL_RegisterProduct(PAY_JIN_BI_500, "500jinbi");					//金币500
		OC_CALL_RegisterProduct(PAY_JIN_BI_1200, "1200jinbi");					//金币1200
		OC_CALL_RegisterProduct(PAY_JIN_BI_2500, "2500jinbi");					//金币2500
		OC_CALL_RegisterProduct(PAY_JIN_BI_5500, "5500jinbi");					//金币5500
		OC_CALL_RegisterProduct(PAY_LU_FEI_MIAO, "lufeimiao");
		OC_CALL_RegisterProduct(PAY_GANG_TIE_MIAO, "gangtiemiao");
    }

	public void buy (int pid) {
		// Only the integer id crosses to native code. The outcome comes back later through
		// IOSMessageReciever.OnBuyResult.
		OC_CALL_Pay ( pid);
	}
}
