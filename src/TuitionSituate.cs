public static class TuitionSituate
{
	//the current tutorial still waits in level select: no gift or login award pops over it
	public const SHOW_SITUATE_TYPE NOT_FINISHED = SHOW_SITUATE_TYPE.SHOW_LEVEL_SELECT_TYPE;
}
