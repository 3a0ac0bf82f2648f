/// <summary>
/// Cell coordinate held in three signed bytes, each from -128 to 127, built through Create.
/// </summary>
public struct TablePosition
{
	public readonly sbyte X, Z, Y;

	private TablePosition(sbyte x, sbyte z, sbyte y)
	{
		this.X = x;
		this.Z = z;
		this.Y = y;
	}

	public static TablePosition Create(sbyte x, sbyte z, sbyte y)
	{
		return new TablePosition(x, z, y);
	}
}
