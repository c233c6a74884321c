/// <summary>
/// Items the player holds; Localization names each "ItemName&lt;number&gt;".
/// </summary>
public enum PurchasedItem
{
    None,
    ItemDrawChance,
    Item_OpenRiddle,
}
