/// <summary>
/// What SlotScript reads to draw one slot of the shop or the transporter.
/// </summary>
public interface ISlotsDatasource
{
    float FillPercentage(int position);
    ItemObject GetItemByPosition(int position);
    int GetItemQuantityByPosition(int position);
}
