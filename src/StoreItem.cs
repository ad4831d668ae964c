/// <summary>
/// Holds one store entry: its price, hp, x range and snap centre, and its bought and selected
/// flags. The two keys are PlayerPrefs prefixes that take the item's list index.
/// </summary>
public class StoreItem
{
	public int price;
	public float hp;
	public float leftBound;
	public float rightBound;
	public float centerPoint;
	public bool isBuy;
	public bool isSelected;

	public static readonly string BUY_KEY = "store item buy ";
	public static readonly string SELECT_KEY = "store item select ";

	public StoreItem(int price, float leftBound, float rightBound, float centerPoint, bool isBuy, bool isSelected, float hp)
	{
		this.price = price;
		this.leftBound = leftBound;
		this.rightBound = rightBound;
		this.centerPoint = centerPoint;
		this.isBuy = isBuy;
		this.isSelected = isSelected;
		this.hp = hp;
	}
}
