/// <summary>
/// Empty requirement entry; Item.Clone copies a list of these into a new list.
/// </summary>
public class Require
{
}
