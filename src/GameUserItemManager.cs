/// <summary>
/// The counts of the items the player holds, saved as "Item_&lt;name&gt;".
/// </summary>
public class GameUserItemManager
{
    public static GameUserItemManager Instance = new GameUserItemManager();

    public int GetItemCount(PurchasedItem item)
    {
        return DB.GetInt("Item_" + item);
    }

    /// <summary>
    /// Takes count items, or returns false and takes none when the player holds fewer.
    /// </summary>
    public bool UseItem(PurchasedItem item, int count)
    {
        int held = GetItemCount(item);
        if (held < count)
        {
            return false;
        }
        DB.SetInt("Item_" + item, held - count);
        return true;
    }

    public void AddItem(PurchasedItem item, int count, int timeLimit)
    {
        DB.SetInt("Item_" + item, GetItemCount(item) + count);
    }
}
