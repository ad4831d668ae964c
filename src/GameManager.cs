using UnityEngine;

/// <summary>
/// Counts each colour's energy this ride. Every assignment to RedEnergy, GreenEnergy or BlueEnergy
/// adds the value and raises that colour's factor by one; factors 1 to 5 show praise through
/// iXanim.
/// </summary>
public class GameManager : MonoBehaviour
{
	private static GameManager mInstance;

	public int redEnergyFactor;
	public int greenEnergyFactor;
	public int blueEnergyFactor;
	public IXAnimation iXanim;

	private int mRedEnergy;
	private int mGreenEnergy;
	private int mBlueEnergy;

	public static GameManager GetInstance()
	{
		return mInstance;
	}

	void Awake()
	{
		mInstance = this;
	}

	public int RedEnergy
	{
		get
		{
			return mRedEnergy;
		}
		set
		{
			mRedEnergy += value;
			redEnergyFactor++;
			ShowAnimation(redEnergyFactor, value, 0);
		}
	}

	public int GreenEnergy
	{
		get
		{
			return mGreenEnergy;
		}
		set
		{
			mGreenEnergy += value;
			greenEnergyFactor++;
			ShowAnimation(greenEnergyFactor, value, 1);
		}
	}

	public int BlueEnergy
	{
		get
		{
			return mBlueEnergy;
		}
		set
		{
			mBlueEnergy += value;
			blueEnergyFactor++;
			ShowAnimation(blueEnergyFactor, value, 2);
		}
	}

	/// <summary>
	/// i is the colour's label: 0 red, 1 green, 2 blue.
	/// </summary>
	private void ShowAnimation(int factor, int value, int i)
	{
		if (factor >= 1 && factor <= 5 && iXanim != null)
		{
			iXanim.ShowAnimation(factor - 1, value, i);
		}
	}
}
