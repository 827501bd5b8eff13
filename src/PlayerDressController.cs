/*
 * Swaps a character's standing and sitting dress sprites when it touches a dress object whose tag
 * matches its own tag, choosing sprite indices by the touched object's name. Before the swap, the
 * dress currently worn is read from the standing sprite's name, and a matching folding-dress
 * prefab is spawned at the standing dress and moved under the drag-and-drop item parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDressController : MonoBehaviour
{
	[Header("Dresses")]
	public Image standDress;
	public Image SitDress;
	public Sprite[] dressCollection;
	public Sprite[] sitDressCollection;
	public GameObject[] foldingDressPrefabs;
	string wearingDressName;
	string foldingDressName;
	[HideInInspector]
	public bool changeMyDress;
	PlayerSittingController _tempSitting;

	void Start()
	{
		_tempSitting = gameObject.GetComponent<PlayerSittingController>();
	}

	void Update()
    {

    }

	public void ChangeDress(GameObject other)
	{
		// Captured before any sprite changes, because GenerateFoldingDress uses this name to spawn
		// the dress being taken off.
		wearingDressName = standDress.sprite.name;

		if (gameObject.tag == "Boy" && other.tag == "BoyDress")
		{
			if (other.name == "Dress1" || other.name == "BoyDress")
			{
				ChangeDress(0);
			}

			else if (other.name == "Dress2")
			{
				ChangeDress(2);
			}
			
			else if (other.name == "Dress3")
			{
				ChangeDress(3);
			}
			
			else if (other.name == "Dress4")
			{
				ChangeDress(4);
			}
		}
		
		else if (tag == "Girl" && other.tag == "GirlDress")
		{
			if (other.name == "Dress8")
			{
				// The girl branch sets the sitting sprite itself after this call, because
				// ChangeDress(int) skips the sitting sprite for the "Girl" tag.
				ChangeDress(7);
				
				// this is used to change sittingDress
				SitDress.sprite = sitDressCollection[4];
			}
			
			else if (other.name == "Dress9")
			{
				ChangeDress(6);
				
				// this is used to change sittingDress
				SitDress.sprite = sitDressCollection[5];
			}
			
			else if (other.name == "Dress10")
			{
				ChangeDress(13);
				
				// this is used to change sittingDress
				SitDress.sprite = sitDressCollection[2];
			}

			else if (other.name == "Dress11")
			{
				ChangeDress(12);
				
				// this is used to change sittingDress
				SitDress.sprite = sitDressCollection[3];
			}
			
			else if (other.name == "Dress5")
			{
				ChangeDress(10);
				
				// this is used to change sittingDress
				SitDress.sprite = sitDressCollection[8];
			}
			
			else if (other.name == "Dress7")
			{
				ChangeDress(8);
				
				// this is used to change sittingDress
				SitDress.sprite = sitDressCollection[7];
			}
			
			else if (other.name == "Dress6")
			{
				ChangeDress(9);
				
				// this is used to change sittingDress
				SitDress.sprite = sitDressCollection[6];
			}
		}

		// The touched object is hidden even when no name matched and nothing changed.
		other.gameObject.SetActive(false);
		changeMyDress = false;
	}
	int dressNumber;
	void ChangeDress(int _dressIndex)
	{
		GenerateFoldingDress();

		// this is used to change vertical dress
		standDress.sprite = dressCollection[_dressIndex];

		if (tag != "Girl")
		{
			// For boys the sitting index is one below the standing index, except index 0; for
			// example, Dress3 uses standing 3 and sitting 2.
			if (_dressIndex != 0)
			{
				_dressIndex--;
			}

			print("Sit Dress Index : " + _dressIndex);
			// this is used to change sittingDress
			SitDress.sprite = sitDressCollection[_dressIndex];

		}

		SitDress.SetNativeSize();
	}

	void GenerateFoldingDress()
	{
		// Maps the worn name to a prefab index, for example "Dress10" maps to 9. On no match,
		// dressNumber keeps its previous value, which starts at 0.
		switch (wearingDressName)
		{
			case "Dress1":
				dressNumber = 0;
				break;
			case "Dress2":
				dressNumber = 1;
				break;
			case "Dress3":
				dressNumber = 2;
				break;
			case "Dress4":
				dressNumber = 3;
				break;
			case "Dress5":
				dressNumber = 4;
				break;
			case "Dress6":
				dressNumber = 5;
				break;
			case "Dress7":
				dressNumber = 6;
				break;
			case "Dress8":
				dressNumber = 7;
				break;
			case "Dress9":
				dressNumber = 8;
				break;
			case "Dress10":
				dressNumber = 9;
				break;
			case "Dress11":
				dressNumber = 10;
				break;
			default:
				print("DressNotMatched");
				break;
		}

		// Spawning under standDress with a zero local position puts it at the standing dress;
		// setting parent afterward keeps that world position.
		_tempDress = Instantiate(foldingDressPrefabs[dressNumber], standDress.transform);
		_tempDress.name = wearingDressName;
		_tempDress.transform.localPosition = Vector3.zero;
		_tempDress.transform.parent = DragAndDropCaltalia.Instance.ItemParent.transform;
	}

	GameObject _tempDress;
}
