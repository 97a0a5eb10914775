/// <summary>
/// Static events for money, gems and item-value changes; each Trig method raises its event with the
/// int value only when the event has subscribers. The gems event reuses the MoneyChange delegate
/// type, and Reset clears only the money subscribers.
/// </summary>
public class EventManager
{
    public delegate void MoneyChange(int money);

    public delegate void GemsChange(int gems);

    public delegate void ItemsValueChange(int itemValue);

    public static event MoneyChange OnMoneyChange;

    public static event MoneyChange OnGemsChange;

    public static event ItemsValueChange OnItemsValueChange;

    public static void TrigOnMoneyChange(int value)
    {
        if (OnMoneyChange != null)
        {
            OnMoneyChange(value);
        }
    }

    public static void TrigOnGemsChange(int value)
    {
        if (OnGemsChange != null)
        {
            OnGemsChange(value);
        }
    }

    public static void TrigOnShopItemsValueChange(int value)
    {
        if (OnItemsValueChange != null)
        {
            OnItemsValueChange(value);
        }
    }

    public static void Reset()
    {
        OnMoneyChange = null;
    }
}
