public class LevelInfo
{
	// One line of the level list, comma-separated, in this order:
	// open,star,getReward,type,step,level_time,star1,star2,star3,boss_type,boss_life,help_one_num,help_two_num,help_thr_num,rewardType,rewardNum
	public int open;				//1 = opened
	public int star;
	public int getReward;			//0 = not got, 1 = got at three stars, 2 = set by the tutorial
	public int type;				//PlayModelStyle
	public int step;
	public int level_time;
	public int star1;				//scores of the three stars
	public int star2;
	public int star3;
	public int boss_type;			//0 = no boss
	public int boss_life;
	public int help_one_num;
	public int help_two_num;
	public int help_thr_num;
	public SHOP_PROP_TYPE rewardType;
	public int rewardNum;

	public LevelInfo(string line)
	{
		string[] items = line.Split(',');
		open = int.Parse(items[0]);
		star = int.Parse(items[1]);
		getReward = int.Parse(items[2]);
		type = int.Parse(items[3]);
		step = int.Parse(items[4]);
		level_time = int.Parse(items[5]);
		star1 = int.Parse(items[6]);
		star2 = int.Parse(items[7]);
		star3 = int.Parse(items[8]);
		boss_type = int.Parse(items[9]);
		boss_life = int.Parse(items[10]);
		help_one_num = int.Parse(items[11]);
		help_two_num = int.Parse(items[12]);
		help_thr_num = int.Parse(items[13]);
		rewardType = (SHOP_PROP_TYPE)int.Parse(items[14]);
		rewardNum = int.Parse(items[15]);
	}
}
