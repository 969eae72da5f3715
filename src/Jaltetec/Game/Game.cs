namespace Jaltetec.Game
{
    /// <summary>
    /// Only Level_Timer is explicit at 0. The others follow in order, so inserting one shifts the
    /// rest.
    /// </summary>
    public enum LevelType
    {
        Level_Timer = 0,
        Level_Objects,
        Level_Enemies,
        Level_Coins,
        Level_Mixed,
        PZ_ONLY,
    }

    /// <summary>
    /// GIFT 0 is Life
    /// GIFT 1 is Health
    /// GIFT 2 is Coins
    /// </summary>
    public enum GiftItemIndex
    {
        GIFT_LIFE = 0,
        GIFT_HEALTH = 1,
        GIFT_COINS = 2, 
    }

    /// <summary>
    /// Indices into Strings.PurchaseMessages, the same as GameConstants.PURCHASE_*.
    /// </summary>
    public enum PurchaseStatusCodes
    {
        PURCHASE_SUCCESS = GameConstants.PURCHASE_SUCCESS,
        PURCHASE_CANCELLED = GameConstants.PURCHASE_CANCELLED,
        PURCHASE_ERROR = GameConstants.PURCHASE_ERROR,
    }
}
