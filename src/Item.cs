/*
 * Holds an item record with a byte Type code, and copies it with its own requirement list.
 */
using System.Collections.Generic;

public class Item
{
    public const byte Consumable = 0;
    public const byte Usable = 1;

    public int ID { get; set; }
    public string Name { get; set; }
    public string Discription { get; set; }
    public List<Require> Requires { get; set; }
    public byte Type { get; set; }

    public Item Clone()
    {
        return new Item
        {
            ID = this.ID,
            Name = this.Name,
            Discription = this.Discription,
            Requires = new List<Require>(this.Requires),
            Type = this.Type
        };
    }
}
