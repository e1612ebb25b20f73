/// <summary>
/// One purchasable upgrade step: its type, level, price and stat gains.
/// </summary>
[System.Serializable]
public class WeaponUpgrade : BaseWaponUpgrade
{
    public Enums.Upgrade Type;
    public int Level;
    public int Price;
}
