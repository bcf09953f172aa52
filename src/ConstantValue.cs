public static class ConstantValue
{
	//textures of the dye bubble under Resources/DyeColorImage, by colour - 1 (yellow .. red)
	public static readonly string[] DyeColorNames = { "yellow", "orange", "cyan", "purple", "blue", "green", "red" };
}
