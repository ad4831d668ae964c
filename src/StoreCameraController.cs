/*
 * Runs a store screen whose camera scrolls sideways between three items. A touch drag pans the
 * camera along x and hides the buttons. With no touch, the camera glides to the centre of the item
 * whose x range holds it, makes that item current, and shows the buttons again on arrival. Every
 * frame, the item labels and the select/buy button are rebuilt from item state and coins. Buying
 * deducts coins, marks the item bought and selects it, and the result is saved in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoreCameraController : MonoBehaviour
{
	/// <summary>
	/// TouchMove only moves the camera while x is strictly between these bounds, so at or past
	/// either one a drag no longer moves it.
	/// </summary>
	private static readonly float LEFT_BOUND = -8f;
	private static readonly float RIGHT_BOUND = 24f;

	public GameObject buttonBack;
	public GameObject buttonSelect;
	public TextMesh moneyLabel;
	public List<TextMesh> priceText;
	public List<TextMesh> hpText;
	public List<GameObject> coins;
	public List<GameObject> ticks;
	public List<Sprite> sprites;

	private List<StoreItem> items;

	private StoreItem currentStoreItem;
	private float speed = 3;
	private int money;
	private bool isSelectButton = true;
	private bool isPressed;

	void Start()
	{
		InitItems();

		money = PlayerPrefs.GetInt("money", 0);
	}

	/// <summary>
	/// Item i reads its saved flags under BUY_KEY or SELECT_KEY plus i, and the same index picks
	/// its entries in priceText, hpText, coins and ticks, so all of these must keep this order. The
	/// x ranges meet end to end: a camera at x = 10 lies in 4..12 and snaps to item 1 at 8. The
	/// shared edge at x = 4 goes to item 0, because the first match wins.
	/// </summary>
	void InitItems()
	{
		items = new List<StoreItem>();
		items.Add(
			new StoreItem(
				1000,
				-1000,
				4,
				0,
				PlayerPrefsX.GetBool(StoreItem.BUY_KEY + 0, true),
				PlayerPrefsX.GetBool(StoreItem.SELECT_KEY + 0, true),
				1000
			)
		);
		items.Add(
			new StoreItem(
				50000,
				4,
				12,
				8,
				PlayerPrefsX.GetBool(StoreItem.BUY_KEY + 1, false),
				PlayerPrefsX.GetBool(StoreItem.SELECT_KEY + 1, false),
				1500
			)
		);
		items.Add(
			new StoreItem(
				130000,
				12,
				1000,
				16,
				PlayerPrefsX.GetBool(StoreItem.BUY_KEY + 2, false),
				PlayerPrefsX.GetBool(StoreItem.SELECT_KEY + 2, false),
				2000
			)
		);

		currentStoreItem = items[0];
	}

	void Update()
	{
		#region Touch
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);

			Vector3 wp = Camera.main.ScreenToWorldPoint(touch.position);

			// Touches whose world point lies below y = -3 neither pan the camera nor hide the
			// buttons.
			if(wp.y >= -3)
			{
				switch(touch.phase)
				{
					case TouchPhase.Began:
						TouchBegin();
						break;
					case TouchPhase.Moved:
						TouchMove(touch);
						break;
				}
			}
		}
		// This runs on every untouched frame and starts a fresh move each time. Once the camera
		// rests on the centre, each new move lands at once and only re-shows the buttons.
		if(Input.touchCount == 0)
		{
			foreach(StoreItem item in items)
			{
				if(CheckPosition(item))
				{
					StartCoroutine(MoveObject(transform.position, new Vector3(item.centerPoint, 0, -10), 0.3f, item));
					break;
				}
			}
		}
		#endregion

		for(int i = 0; i < items.Count; i++)
		{
			CheckItems(items[i], i);
		}

		CheckSelectButton();

		moneyLabel.text = money.ToString();

		#region Mouse
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			if(buttonBack.collider2D == Physics2D.OverlapPoint(wp))
			{
				MenuSoundButton.PlayEffect(buttonBack);
				StartCoroutine(BackAction());
			}
			if(buttonSelect.collider2D == Physics2D.OverlapPoint(wp))
			{
				MenuSoundButton.PlayEffect(buttonSelect);
				SelectOrBuyAction();
			}
		}
		#endregion
	}

	/// <summary>
	/// An owned item is just selected. An unowned one is bought only when coins cover the price:
	/// 60000 coins buying item 1 at 50000 leaves 10000, saved under "money". Otherwise nothing
	/// happens.
	/// </summary>
	private void SelectOrBuyAction()
	{
		if(currentStoreItem.isBuy)
		{
			Select();
			StartCoroutine(SelectAction());
		}
		else
		{
			if(money >= currentStoreItem.price)
			{
				StartCoroutine(BuyAction());

				PlayerPrefsX.SetBool(StoreItem.BUY_KEY + items.IndexOf(currentStoreItem), true);
				currentStoreItem.isBuy = true;

				money -= currentStoreItem.price;
				PlayerPrefs.SetInt("money", money);

				Select();
			}
		}
	}

	/// <summary>
	/// Clearing every flag before setting the current one leaves exactly one item selected, and its
	/// index and hp are saved for other scenes.
	/// </summary>
	private void Select()
	{
		foreach(var item in items)
		{
			item.isSelected = false;
			PlayerPrefsX.SetBool(StoreItem.SELECT_KEY + items.IndexOf(item), false);
		}

		currentStoreItem.isSelected = true;
		PlayerPrefsX.SetBool(StoreItem.SELECT_KEY + items.IndexOf(currentStoreItem), true);

		PlayerPrefs.SetInt("moto", items.IndexOf(currentStoreItem));
		PlayerPrefs.SetFloat("hp", currentStoreItem.hp);
	}

	IEnumerator BackAction()
	{
		((SpriteRenderer)buttonBack.renderer).sprite = sprites[1];
		yield return new WaitForSeconds(0.2f);
		((SpriteRenderer)buttonBack.renderer).sprite = sprites[0];
		Application.LoadLevel(0);
	}

	/// <summary>
	/// isPressed keeps CheckSelectButton from overwriting the pressed sprite during the 0.2 s wait.
	/// </summary>
	IEnumerator SelectAction()
	{
		isPressed = true;
		((SpriteRenderer)buttonSelect.renderer).sprite = sprites[5];
		yield return new WaitForSeconds(0.2f);
		((SpriteRenderer)buttonSelect.renderer).sprite = sprites[4];
		isPressed = false;
	}

	IEnumerator BuyAction()
	{
		isPressed = true;
		((SpriteRenderer)buttonSelect.renderer).sprite = sprites[3];
		yield return new WaitForSeconds(0.2f);
		((SpriteRenderer)buttonSelect.renderer).sprite = sprites[2];
		isPressed = false;
	}

	/// <summary>
	/// This runs every frame, so the button sprite, colour and collider always match the current
	/// item and coin count; a bought item's sprite is left alone while a press shows.
	/// </summary>
	private void CheckSelectButton()
	{
		if(!currentStoreItem.isBuy)
		{
			SpriteRenderer spriteRenderer = ((SpriteRenderer)buttonSelect.renderer);
			spriteRenderer.sprite = sprites[2];
			isSelectButton = false;
			if(money < currentStoreItem.price)
			{
				spriteRenderer.color = Color.grey;
				buttonSelect.collider2D.enabled = false;
			}
			else
			{
				spriteRenderer.color = Color.white;
				buttonSelect.collider2D.enabled = true;
			}
		}
		else
		{
			SpriteRenderer spriteRenderer = ((SpriteRenderer)buttonSelect.renderer);
			buttonSelect.collider2D.enabled = true;
			spriteRenderer.color = Color.white;
			if(!isPressed)
				spriteRenderer.sprite = sprites[4];
			isSelectButton = true;
		}
	}

	private void TouchMove(Touch touch)
	{
		// The sign is flipped so the items follow the finger: dragging right moves the camera
		// left.
		float moveX = -touch.deltaPosition.x * speed*Time.deltaTime;
			
		if(this.transform.position.x > LEFT_BOUND)
		{
			if(this.transform.position.x < RIGHT_BOUND)
			{
				transform.Translate(new Vector3(moveX, 0, 0));
			}
		}
		buttonBack.SetActive(false);
		buttonSelect.SetActive(false);
	}

	private void TouchBegin()
	{
		buttonBack.SetActive(false);
		buttonSelect.SetActive(false);
	}

	private bool CheckPosition(StoreItem item)
	{
		Vector3 pos = transform.position;
		if(pos.x >= item.leftBound && pos.x <= item.rightBound)
			return true;
		else
			return false;
	}

	/// <summary>
	/// A time of 0.3 gives a rate of about 3.33, so i reaches 1 in about 0.3 s. Vector3.Lerp clamps
	/// i, so x equals the target exactly by then and OnEndFix runs. Yielding a plain number just
	/// waits one frame.
	/// </summary>
	IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time, StoreItem item)
	{
		float i = 0f;
		float rate = 1f / time;
		currentStoreItem = item;
		while(i < 1)
		{
			i += Time.deltaTime * rate;
			transform.position = Vector3.Lerp(startPos, endPos, i);
			if(transform.position.x == endPos.x)
			{
				OnEndFix();
				break;
			}
			yield return rate;
		}
	}

	void OnEndFix()
	{
		buttonBack.SetActive(true);
		buttonSelect.SetActive(true);
	}

	/// <summary>
	/// A bought item hides its price and coin and shows a tick only if selected, while an unbought
	/// one shows its price. The hp label is always refreshed.
	/// </summary>
	private void CheckItems(StoreItem item, int index)
	{
		if(item.isBuy)
		{
			priceText[index].gameObject.SetActive(false);
			coins[index].SetActive(false);
			if(item.isSelected)
			{
				ticks[index].SetActive(true);
			}
			else
			{
				ticks[index].SetActive(false);
			}
		}
		else
		{
			priceText[index].gameObject.SetActive(true);
			coins[index].SetActive(true);
			ticks[index].SetActive(false);
			priceText[index].text = item.price.ToString();
		}
		hpText[index].text = item.hp.ToString() + " HP";
	}
}
