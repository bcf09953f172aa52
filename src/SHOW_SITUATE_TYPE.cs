// Where a tutorial shows; field 1 of tuitiontxt stores the number (its closing line stores 3: no step shows).
public enum SHOW_SITUATE_TYPE
{
	SHOW_LEVEL_SELECT_TYPE = 0,		//level select
	SHOW_PLAY_BEGIN_TYPE = 1,		//play begins
	SHOW_CHECK_WIN_TYPE = 2,		//win panel, unlocks a prop
}
