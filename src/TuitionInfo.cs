/// <summary>
/// Builds one tutorial step from a comma-separated line of at least nine fields. In order these are
/// type, situation, level index, '|'-separated texts, '|'-separated dialog names, '|'-separated
/// bubble type numbers, prop type, prop count and icon name. Empty list fields leave their arrays
/// null. Because fields split on commas, the texts cannot contain commas, and a missing or
/// non-numeric numeric field throws.
/// </summary>
public class TuitionInfo{

	//一对一
	public TUITION_TYPE tuitionType;
	
	//提示 红色点击或者高亮
	public SHOW_SITUATE_TYPE tuitionSituate;
	
	//暂时不用 病毒关
	public int tuitionBarrIndex;
	
	//一个对话多页文字
	public string[] tuitionShowDescs ;
	
	//对话框顺序
	public string[] tuitionOrderNames;

	public PubbleColorType[] tuitionBubbleTypes ;
	
	//高亮道具
	public SHOP_PROP_TYPE tuitionPropType;
	//数量
	public int tuitionPropNum;
		
	//道具
	public string tuitionPropIcon;

	public TuitionInfo(string content)
	{
		//切分文字 
		string[] arr = content.Split(',');

		tuitionType = (TUITION_TYPE)(int.Parse(arr[0]));

		tuitionSituate = (SHOW_SITUATE_TYPE)(int.Parse(arr[1]));

		tuitionBarrIndex = int.Parse(arr[2]);

		if(arr[3] != string.Empty)
		{
			string[] strArr = arr[3].Split('|');
			tuitionShowDescs = new string[strArr.Length];
			for(int i=0 ; i< strArr.Length ;++i)
			{
				tuitionShowDescs[i] = strArr[i];
			}
		}

		if(arr[4] != string.Empty)
		{
			string[] strArr = arr[4].Split('|');
			tuitionOrderNames = new string[strArr.Length];
			for(int i=0 ; i< strArr.Length ;++i)
			{
				tuitionOrderNames[i] = strArr[i];
			}
		}

		if(arr[5] != string.Empty)
		{
			string[] strArr = arr[5].Split('|');
			tuitionBubbleTypes = new PubbleColorType[strArr.Length];
			for(int i=0 ; i< strArr.Length ;++i)
			{
				// For example, "2|4" gives two bubble types with values 2 and 4.
				tuitionBubbleTypes[i] = (PubbleColorType)(int.Parse(strArr[i]));
			}
		}

		tuitionPropType =(SHOP_PROP_TYPE)( int.Parse(arr[6]));

		tuitionPropNum = int.Parse(arr[7]);

		tuitionPropIcon = arr[8];
	}
}
