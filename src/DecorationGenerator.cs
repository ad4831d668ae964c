/*
 * Keeps an endless vertical scroll filled with pooled scenery, obstacles, pickups and one car.
 * Start fills the percent tables, then spawns three of each repeating piece, three bonuses and the
 * car. Each frame Update shifts the parallax land and overhead decor by the player's changeSpeed,
 * then runs one check per list. A check finds the first piece that has fallen below a line under
 * this object, returns it and any child to ObjectPool, and spawns a replacement one slot higher,
 * so list sizes stay constant. The prefab names requested depend on the loaded scene name, Level0
 * to Level3.
 */
using System.Collections.Generic;
using UnityEngine;

public class DecorationGenerator : MonoBehaviour
{
	/// <summary>
	/// Each format takes a random group number from GetDecor; scene Level0 uses the Level1 text,
	/// and so on up one.
	/// </summary>
	private const string DecorTextLevel1 = "GroupDecor{0}Level1";
	private const string DecorTextLevel2 = "GroupDecor{0}Level2";
	private const string DecorTextLevel3 = "GroupDecor{0}Level3";
	private const string DecorTextLevel4 = "GroupDecor{0}Level4";

	private const string ObstacleTextLevel1 = "GroupObstacles{0}Level1";
	private const string ObstacleTextLevel2 = "GroupObstacles{0}Level2";
	private const string ObstacleTextLevel3 = "GroupObstacles{0}Level3";
	private const string ObstacleTextLevel4 = "GroupObstacles{0}Level4";

	/// <summary>
	/// Added to this object's y to get the line below which pieces are recycled; see
	/// CheckOnCameraPosition.
	/// </summary>
	private static readonly float COEF_CAMERA = -9.0f;

	#region constants

	private static readonly string BRIDGE_LEVEL_1 = "bridgeLevel1";
	private static readonly string LAND_LEVEL_1 = "land1";
	private static readonly string ROAD_LEVEL_1 = "roadLevel1";
	private static readonly string OVERPASS_LEVEL_1 = "overpass";
	private static readonly string LIANA_LEVEL_1 = "liana";
	private static readonly string PIPE_LEVEL_1 = "pipe";
	private static readonly string RAILROAD_LEVEL_1 = "railroad";
	private static readonly string TIRE_LEVEL_1 = "tire";

	private static readonly string FLOW_DECOR_LEVEL_1 = "groupDecorLevel1";

	private static readonly string LAND_LEVEL_2 = "land2";
	private static readonly string ROAD_LEVEL_2 = "level2_road";
	private static readonly string BRIDGE1_LEVEL_2 = "bridge";
	private static readonly string BRIDGE2_LEVEL_2 = "bridge2";
	private static readonly string GLASS_LEVEL_2 = "glass_crap";
	private static readonly string BANNER_LEVEL_2 = "level_2_Banner";

	private static readonly string LAND_LEVEL_3 = "land3";
	private static readonly string ROAD_LEVEL_3 = "roadLevel3";

	private static readonly string LAND_LEVEL_4 = "land4";
	private static readonly string ROAD_LEVEL_4 = "leve4_road";
	private static readonly string ARC_LEVEL_4 = "level_4_arch";
	private static readonly string BRIDGE_LEVEL_4 = "level_4_bridge";
	private static readonly string PIPE_LEVEL_4 = "level_4_pie";
	private static readonly string RAILROAD_LEVEL_4 = "level_4_railroad";
	private static readonly string WIRE_LEVEL_4 = "wire";

	private static readonly string BLUE_ENERGY_BONUS = "blueEnergyBonus";
	private static readonly string FREEZE_BONUS = "freezeBonus";
	private static readonly string GREEN_ENERGY_BONUS = "greenEnergyBonus";
	private static readonly string HEALTH_BONUS = "healthBonus";
	private static readonly string MAGNET_BONUS = "magnetBonus";
	private static readonly string RED_ENERGY_BONUS = "redEnergyBonus";
	private static readonly string SPEED_BONUS = "speedBonus";
	private static readonly string X2_BONUS = "x2Bonus";

	/// <summary>
	/// Height of one land or road tile; slot n sits at y = n * 12.7963, so tiles abut.
	/// </summary>
	private static readonly float DISTANCE_LAND = 12.7963f;
	private static readonly float DISTANCE_TOP_VIEW = 20;
	private static readonly float DISTANCE_LIANA_LEVEL_1 = 20;
	private static readonly float DISTANCE_CAR = 40;
	private static readonly float DISTANCE_TIRE_LEVEL_1 = 20;
	/// <summary>
	/// Base gap between successive bonuses before GetPercent shortens it.
	/// </summary>
	private static readonly float DISTANCE_BONUS = 150;

	#endregion

	public PlayerController playerController;
	/// <summary>
	/// Live pieces of each kind in spawn order; each matching count field is the slot index of the
	/// next spawn and only grows, so positions keep climbing.
	/// </summary>
	private List<GameObject> lands;
	private List<GameObject> roads;
	private List<GameObject> topViewDecor;
	private List<GameObject> lians;
	private List<GameObject> auto;
	private List<GameObject> bonuses;
	private int autocount = 1;
	private int landCount;
	private int roadCount;
	private int topViewDecorCount;
	private int lianaCount;
	private int tireCount;
	/// <summary>
	/// x of the last land moved this frame; new lands copy it so they line up with tiles already
	/// drifting sideways.
	/// </summary>
	private float landPositionX;
	private float topViewDecorPositionX;
	/// <summary>
	/// Running y of the newest bonus; each AddBonus adds one gap to it.
	/// </summary>
	private float bonusDistance;
	/// <summary>
	/// Indexed by energy factor minus one (factors 1 to 5); each entry is the percent GetPercent
	/// cuts from DISTANCE_BONUS.
	/// </summary>
	private List<int> percentGreenEnergy;
	private List<int> percentRedEnergy;
	private List<int> percentBlueEnergy;

	private void Start()
	{
		// Must run first: initLists calls AddBonus, which reads these tables through GetPercent.
		InitPercents();
		initLists();
	}

	private void InitPercents()
	{
		percentGreenEnergy = new List<int>();
		percentBlueEnergy = new List<int>();
		percentRedEnergy = new List<int>();

		percentBlueEnergy.Add(10); // level 1
		percentBlueEnergy.Add(20); // level 2
		percentBlueEnergy.Add(25); // level 3
		percentBlueEnergy.Add(30); // level 4
		percentBlueEnergy.Add(40); // level 5

		percentGreenEnergy.Add(20); // level 1
		percentGreenEnergy.Add(30); // level 2
		percentGreenEnergy.Add(40); // level 3
		percentGreenEnergy.Add(55); // level 4
		percentGreenEnergy.Add(60); // level 5

		percentRedEnergy.Add(25); // level 1
		percentRedEnergy.Add(40); // level 2
		percentRedEnergy.Add(60); // level 3
		percentRedEnergy.Add(70); // level 4
		percentRedEnergy.Add(85); // level 5
	}

	private void initLists()
	{
		lands = new List<GameObject>();
		roads = new List<GameObject>();
		topViewDecor = new List<GameObject>();
		lians = new List<GameObject>();
		bonuses = new List<GameObject>();
		auto = new List<GameObject>();

		// Three of each kind are laid out up front; each later recycle adds exactly one back, so
		// each list keeps three.
		for (int i = 0; i < 3; i++)
		{
			AddLandToQueue();
			AddRoadToQueue();
			// Level2 and Level3 get no moving overhead decor; GetTopViewDecor has no names for
			// those scenes.
			if (Application.loadedLevelName != "Level2" &&
			    Application.loadedLevelName != "Level3")
			{
				AddTopViewDecorToQueue();
			}

			AddFixedTopDownViewDecorToQueue();
		}

		for (int i = 0; i < 3; i++)
		{
			AddBonus();
		}

		// Reads playerController's position, so that field must be assigned before Start.
		AddCarToQueue();
	}

	private void Update()
	{
		MoveParallaxLand();
		MoveParallaxTopViewDecor();
		CheckLands();
		CheckRoads();
		CheckCar();
		CheckBonus();

		if (Application.loadedLevelName != "Level2" &&
			Application.loadedLevelName != "Level3")
		{
			CheckTopViewDecor();
		}

		CheckFixedTopDownViewDecor();
	}

	private void MoveParallaxLand()
	{
		var speed = playerController.changeSpeed;
		foreach (var land in lands)
		{
			// z doubles as the parallax divisor, so deeper land scrolls slower: speed.y 10 with z
			// 5 (Level0) moves the tile 2 units per second, with z 30 about 0.33.
			var parallax = land.transform.position.z;
			// The x term is subtracted here but added for the overhead decor, so the two layers
			// drift sideways in opposite directions.
			land.transform.Translate(Vector2.up*Time.deltaTime*(speed.y/parallax) - Vector2.right*Time.deltaTime*(speed.x/parallax));
			landPositionX = land.transform.position.x;
		}
	}

	private void CheckLands()
	{
		// At most one land is recycled per frame; the return right after Remove is required
		// because changing the list during foreach would throw.
		foreach (var land in lands)
		{
			if (CheckOnCameraPosition(land, DISTANCE_LAND))
			{
				// The decor child goes back to the pool before its land so it is not pooled still
				// attached.
				RemoveFlowDecorations(land);
				ObjectPool.instance.PoolObject(land);
				lands.Remove(land);
				AddLandToQueue();
				return;
			}
		}
	}

	private string GetLandString()
	{
		var landString = string.Empty;
		switch (Application.loadedLevelName)
		{
			case "Level0":
				landString = LAND_LEVEL_1;
				break;
			case "Level1":
				landString = LAND_LEVEL_2;
				break;
			case "Level2":
				landString = LAND_LEVEL_3;
				break;
			case "Level3":
				landString = LAND_LEVEL_4;
				break;
		}
		return landString;
	}

	private int GetLandZ()
	{
		// Scene names outside the four levels keep 1.
		var result = 1;
		switch (Application.loadedLevelName)
		{
			case "Level0":
				result = 5;
				break;
			case "Level1":
			case "Level2":
			case "Level3":
				result = 30;
				break;
		}
		return result;
	}

	private void AddLandToQueue()
	{
		var land = ObjectPool.instance.GetObjectForType(GetLandString(), true);
		// landCount keeps growing, so a replacement goes on top: after the first three at y 0,
		// 12.8 and 25.6, the next lands at 38.4.
		land.transform.position = new Vector3(landPositionX, DISTANCE_LAND*landCount, GetLandZ());
		lands.Add(land);
		landCount++;

		AddFlowDecoration(land);
	}

	private string GetDecor()
	{
		string result = null;
		switch (Application.loadedLevelName)
		{
			case "Level0":
				// Integer Random.Range excludes the max, so Level0 picks group 1 to 13, Level1 and
				// Level2 1 to 5, Level3 1 to 6.
				result = string.Format(DecorTextLevel1, Random.Range(1, 14));
				break;
			case "Level1":
				result = string.Format(DecorTextLevel2, Random.Range(1, 6));
				break;
			case "Level2":
				result = string.Format(DecorTextLevel3, Random.Range(1, 6));
				break;
			case "Level3":
				result = string.Format(DecorTextLevel4, Random.Range(1, 7));
				break;
		}
		return result;
	}

	private void AddFlowDecoration(GameObject land)
	{
		var flowDecor = ObjectPool.instance.GetObjectForType(GetDecor(), true);
		flowDecor.transform.parent = land.transform;
		// Local z -1 puts the decor one unit in front of its land along z.
		flowDecor.transform.localPosition = new Vector3(0, 0, -1);
	}

	private void RemoveFlowDecorations(GameObject land)
	{
		// Relies on AddFlowDecoration having parented a child at index 0 to every land.
		ObjectPool.instance.PoolObject(land.transform.GetChild(0).gameObject);
	}

	private string GetRoadString()
	{
		var roadString = string.Empty;
		switch (Application.loadedLevelName)
		{
			case "Level0":
				roadString = ROAD_LEVEL_1;
				break;
			case "Level1":
				roadString = ROAD_LEVEL_2;
				break;
			case "Level2":
				roadString = ROAD_LEVEL_3;
				break;
			case "Level3":
				roadString = ROAD_LEVEL_4;
				break;
		}
		return roadString;
	}

	private void CheckRoads()
	{
		foreach (var road in roads)
		{
			// Twice the tile height as threshold means a road is recycled half a tile (about 6.4
			// units) later than a land at the same y.
			if (CheckOnCameraPosition(road, DISTANCE_LAND*2))
			{
				RemoveRoadObstacles(road);
				ObjectPool.instance.PoolObject(road);
				roads.Remove(road);
				AddRoadToQueue();
				return;
			}
		}
	}

	private void AddRoadToQueue()
	{
		var road = ObjectPool.instance.GetObjectForType(GetRoadString(), true);
		// Roads get no parallax movement; they sit at x 0, z 0, one tile per slot.
		road.transform.position = new Vector3(0, DISTANCE_LAND*roadCount);
		roads.Add(road);
		roadCount++;

		AddRoadObstacles(road);
	}

	private string GetObstacle()
	{
		string result = null;
		switch (Application.loadedLevelName)
		{
			case "Level0":
				// Max excluded: Level0 picks 1 to 14, Level1 1 to 6, Level2 1 to 4, Level3 1 to 5.
				result = string.Format(ObstacleTextLevel1, Random.Range(1, 15));
				break;
			case "Level1":
				result = string.Format(ObstacleTextLevel2, Random.Range(1, 7));
				break;
			case "Level2":
				result = string.Format(ObstacleTextLevel3, Random.Range(1, 5));
				break;
			case "Level3":
				result = string.Format(ObstacleTextLevel4, Random.Range(1, 6));
				break;
		}
		return result;
	}

	private void AddRoadObstacles(GameObject road)
	{
		// Half the roads get an obstacle; of the rest, three of four outcomes add an energy prefab
		// and 3 adds nothing, so each energy kind lands on 1 road in 8 and 1 road in 8 stays
		// empty.
		var random = Random.Range(0, 2);
		if (random == 0)
		{
			var obstacleName = GetObstacle();
			var roadObstacle = ObjectPool.instance.GetObjectForType(obstacleName, true);
			roadObstacle.transform.parent = road.transform;
			roadObstacle.transform.localPosition = new Vector3(0, 0, -1);
		}
		else
		{
			var random2 = Random.Range(0, 4);
			if (random2 == 0)
			{
				var roadEnergy = ObjectPool.instance.GetObjectForType("Energy2_4", true);
				roadEnergy.transform.parent = road.transform;
				roadEnergy.transform.localPosition = new Vector3(0, 0, -1);
			}
			else if (random2 == 1)
			{
				var roadEnergy = ObjectPool.instance.GetObjectForType("Energy2_3", true);
				roadEnergy.transform.parent = road.transform;
				roadEnergy.transform.localPosition = new Vector3(0, 0, -1);
			}
			else if (random2 == 2)
			{
				var roadEnergy = ObjectPool.instance.GetObjectForType("Energy1_1", true);
				roadEnergy.transform.parent = road.transform;
				roadEnergy.transform.localPosition = new Vector3(0, 0, -1);
			}
		}
	}

	private void RemoveRoadObstacles(GameObject road)
	{
		// A road can have no child after the empty outcome in AddRoadObstacles, hence the check.
		if (road.transform.childCount > 0)
		{
			ObjectPool.instance.PoolObject(road.transform.GetChild(0).gameObject);
		}
	}

	private void MoveParallaxTopViewDecor()
	{
		var speed = playerController.changeSpeed;
		foreach (var topView in topViewDecor)
		{
			// Spawned at z -20, this gives a divisor of -10: with speed.y 10 the decor moves 1
			// unit per second against its up axis, the reverse of the land.
			var parallax = topView.transform.position.z/2;
			topView.transform.Translate(Vector2.up*Time.deltaTime*(speed.y/parallax) + Vector2.right*Time.deltaTime*(speed.x/parallax));
			topViewDecorPositionX = topView.transform.position.x;
		}
	}

	private void AddTopViewDecorToQueue()
	{
		var typeGo = GetTopViewDecor();
		var topView = ObjectPool.instance.GetObjectForType(typeGo, true);
		// Each slot is 20 units apart; z -20 is what makes the parallax divisor negative.
		topView.transform.position = new Vector3(topViewDecorPositionX, DISTANCE_TOP_VIEW*topViewDecorCount, -20);
		topViewDecor.Add(topView);
		topViewDecorCount++;
	}

	private string GetTopViewDecor()
	{
		string result = null;
		switch (Application.loadedLevelName)
		{
			case "Level0":
				result = GetTopViewDecorNameLevel0();
				break;
			case "Level1":
				result = GetTopViewDecorNameLevel1();
				break;
		}
		return result;
	}

	private void CheckTopViewDecor()
	{
		foreach (var decor in topViewDecor)
		{
			if (CheckOnCameraPosition(decor, DISTANCE_TOP_VIEW))
			{
				ObjectPool.instance.PoolObject(decor);
				topViewDecor.Remove(decor);
				AddTopViewDecorToQueue();
				return;
			}
		}
	}

	private string GetTopViewDecorNameLevel0()
	{
		var typeGo = string.Empty;
		// Four equally likely names, 0 to 3.
		var randomType = Random.Range(0, 4);
		switch (randomType)
		{
			case 0:
				typeGo = PIPE_LEVEL_1;
				break;
			case 1:
				typeGo = BRIDGE_LEVEL_1;
				break;
			case 2:
				typeGo = RAILROAD_LEVEL_1;
				break;
			case 3:
				typeGo = OVERPASS_LEVEL_1;
				break;
		}
		return typeGo;
	}

	private string GetTopViewDecorNameLevel1()
	{
		var typeGo = string.Empty;
		// Two equally likely bridge names.
		var randomType = Random.Range(0, 2);
		switch (randomType)
		{
			case 0:
				typeGo = BRIDGE1_LEVEL_2;
				break;
			case 1:
				typeGo = BRIDGE2_LEVEL_2;
				break;
		}
		return typeGo;
	}

	private void AddFixedTopDownViewDecorToQueue()
	{
		var topView = ObjectPool.instance.GetObjectForType(GetTopViewDecorFixedName(), true);
		// Slots are 20 apart, jittered by a whole number from -5 to 4 since the max is excluded.
		topView.transform.position = new Vector3(0, DISTANCE_LIANA_LEVEL_1*lianaCount + Random.Range(-5, 5), -3);
		lians.Add(topView);
		lianaCount++;
	}

	private string GetTopViewDecorFixedName()
	{
		string result = null;
		switch (Application.loadedLevelName)
		{
			case "Level0":
				result = LIANA_LEVEL_1;
				break;
			case "Level1":
				// 0 or 1 out of 0 to 9: glass 20% of the time, banner 80%.
				var random = Random.Range(0, 10);
				if (random < 2)
				{
					result = GLASS_LEVEL_2;
				}
				else
				{
					result = BANNER_LEVEL_2;
				}
				break;
			case "Level2":
				// 0 or 1 out of 0 to 4: the first name 40% of the time, the second 60%.
				var random2 = Random.Range(0, 5);
				if (random2 < 2)
				{
					result = "level_3_pie";
				}
				else
				{
					result = "level_3_railroad";
				}
				break;
			case "Level3":
				result = GetTopViewDecorNameLevel3();
			break;
		}
		return result;
	}

	private void CheckFixedTopDownViewDecor()
	{
		foreach (var topView in lians)
		{
			if (CheckOnCameraPosition(topView, DISTANCE_LIANA_LEVEL_1))
			{
				ObjectPool.instance.PoolObject(topView);
				lians.Remove(topView);
				AddFixedTopDownViewDecorToQueue();
				return;
			}
		}
	}

	private string GetTopViewDecorNameLevel3()
	{
		var typeGo = string.Empty;
		// Five equally likely names, 0 to 4.
		var randomType = Random.Range(0, 5);
		switch (randomType)
		{
			case 0:
				typeGo = ARC_LEVEL_4;
				break;
			case 1:
				typeGo = BRIDGE_LEVEL_4;
				break;
			case 2:
				typeGo = RAILROAD_LEVEL_4;
				break;
			case 3:
				typeGo = PIPE_LEVEL_4;
				break;
			case 4:
				typeGo = WIRE_LEVEL_4;
				break;
			default:
				typeGo = WIRE_LEVEL_4;
				break;
		}
		return typeGo;
	}

	private void AddCarToQueue()
	{
		var car = ObjectPool.instance.GetObjectForType("car1", true);
		// Placed 40 units ahead of the player instead of in a fixed slot, at a random x from -1.7
		// to 1.7.
		car.transform.position = new Vector3(Random.Range(-1.7f, 1.7f), DISTANCE_CAR + playerController.transform.position.y, -3);
		auto.Add(car);
		autocount++;
	}

	private void CheckCar()
	{
		foreach (var car in auto)
		{
			if (CheckOnCameraPosition(car, DISTANCE_CAR))
			{
				ObjectPool.instance.PoolObject(car);
				auto.Remove(car);
				AddCarToQueue();
				return;
			}
		}
	}

	private void AddBonus()
	{
		// Gap is 150 minus that percent of 150: percent 0 gives 150, percent 40 gives 150 - 1.5 *
		// 40 = 90, so higher energy factors pack bonuses closer.
		bonusDistance += (DISTANCE_BONUS - (DISTANCE_BONUS/100)*GetPercent());
		var bonusGo = ObjectPool.instance.GetObjectForType(GetBonus(), false);
		// Random x from -2.5 to 2.5 spreads bonuses across the road.
		bonusGo.transform.position = new Vector3(Random.Range(-2.5f, 2.5f), bonusDistance, -1);
		bonuses.Add(bonusGo);
	}

	private void CheckBonus()
	{
		foreach (var bonus in bonuses)
		{
			// Bonuses use a threshold of 20 before a missed one is recycled.
			if (CheckOnCameraPosition(bonus, DISTANCE_TIRE_LEVEL_1))
			{
				ObjectPool.instance.PoolObject(bonus);
				bonuses.Remove(bonus);
				AddBonus();
				return;
			}
		}
	}

	/// <summary>
	/// Lets another component return a bonus early; it still spawns the next one a gap further up.
	/// </summary>
	public void RemoveBonus(GameObject bonus)
	{
		ObjectPool.instance.PoolObject(bonus);
		bonuses.Remove(bonus);
		AddBonus();
	}

	/// <summary>
	/// Turns GameManager's three energy factors into a percent cut for the bonus gap. Each factor
	/// is capped at 5 and used as a 1-based index into its table; when several are nonzero the
	/// largest percent wins. Example: green 7, red 2, blue 0 caps green to 5 and returns max(60,
	/// 40) = 60.
	/// </summary>
	private int GetPercent()
	{
		var green = GameManager.GetInstance().greenEnergyFactor;
		var blue = GameManager.GetInstance().blueEnergyFactor;
		var red = GameManager.GetInstance().redEnergyFactor;

		// All zero means no cut, and keeps the factor - 1 lookups below from using index -1.
		if (Mathf.Max(green, blue, red) == 0)
		{
			return 0;
		}

		const int maxNumberInList = 5;

		if (green >= 6)
		{
			green = maxNumberInList;
		}

		if (blue >= 6)
		{
			blue = maxNumberInList;
		}

		if (red >= 6)
		{
			red = maxNumberInList;
		}

		// These three tests catch exactly one nonzero factor; the three after them catch exactly
		// two, and the last line handles all three.
		if (Mathf.Max(blue, red) == 0)
		{
			return percentGreenEnergy[green - 1];
		}

		if (Mathf.Max(green, blue) == 0)
		{
			return percentRedEnergy[red - 1];
		}

		if (Mathf.Max(green, red) == 0)
		{
			return percentBlueEnergy[blue - 1];
		}

		if (blue == 0)
		{
			return Mathf.Max(percentGreenEnergy[green - 1], percentRedEnergy[red - 1]);
		}

		if (green == 0)
		{
			return Mathf.Max(percentBlueEnergy[blue - 1], percentRedEnergy[red - 1]);
		}

		if (red == 0)
		{
			return Mathf.Max(percentGreenEnergy[green - 1], percentBlueEnergy[blue - 1]);
		}

		return Mathf.Max(percentGreenEnergy[green - 1], percentBlueEnergy[blue - 1], percentRedEnergy[red - 1]);
	}

	private string GetBonus()
	{
		// Yields 0 to 8; both 7 and 8 return X2_BONUS, so it has 2 in 9 odds and every other bonus
		// 1 in 9.
		var randomBonus = Random.Range(0, 9);
		switch (randomBonus)
		{
			case 0:
				return BLUE_ENERGY_BONUS;
			case 1:
				return FREEZE_BONUS;
			case 2:
				return GREEN_ENERGY_BONUS;
			case 3:
				return HEALTH_BONUS;
			case 4:
				return MAGNET_BONUS;
			case 5:
				return RED_ENERGY_BONUS;
			case 6:
				return SPEED_BONUS;
			case 7:
				return X2_BONUS;
			default:
				return X2_BONUS;
		}
	}

	private bool CheckOnCameraPosition(GameObject piece, float distance)
	{
		// True once the piece's y plus half of distance is below this object's y minus 9. Example:
		// a land at y 12.7963 with distance 12.7963 is recycled once this object passes y 12.7963
		// + 6.398 + 9 ≈ 28.19.
		if (transform.position.y + COEF_CAMERA > piece.transform.position.y + distance/2)
		{
			return true;
		}
		return false;
	}
}
