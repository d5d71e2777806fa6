/*
 * Drives one store slot. The object's name gives its skin index, the white/goldNum label gives its
 * price, and the Item<n> preference records whether it is owned (1) or not (0). Clicking an owned
 * slot selects it as Choose; otherwise StoreManager shows a purchase confirmation or a get-gold
 * prompt, depending on GoldNum.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemManager : MonoBehaviour {
    public static ItemManager Instance;
    private Transform _white;
    private Transform _get;
    private int _goldNum;
    private int _price;
    private int _skinIndex;
    private int _itemShow;
	
	void Awake () {
        Instance = this;
        _white = this.transform.Find("white");
        _get = this.transform.Find("get");
        // int.Parse throws if the label text is not a plain integer.
        _price = int.Parse(this.transform.Find("white/goldNum").GetComponent<Text>().text);
        // Drops the first four characters of the name, so an object named Item3 gets index 3.
        _skinIndex = int.Parse(this.transform.name.Remove(0,4));
	}
	
	void Start () {
        if (!PlayerPrefs.HasKey("Item" + _skinIndex))
        {
            // Skin 0 is owned from the first run; every other skin starts locked.
            if (_skinIndex == 0)
            {
                PlayerPrefs.SetInt("Item" + _skinIndex, 1);
            }
            else
            {
                PlayerPrefs.SetInt("Item" + _skinIndex, 0);
            }
        }
        _showStoreCase();
        StoreManager.Instance.showChoose();
	}

    private void _showStoreCase()
    {
        _itemShow = PlayerPrefs.GetInt("Item" + _skinIndex);
        switch (_itemShow)
        {
            case 0:
                _white.gameObject.SetActive(true);
                _get.gameObject.SetActive(false);
                break;
            case 1:
                _white.gameObject.SetActive(false);
                _get.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
	public void onItemClick()
    {
        AudioManager.Instance.BtnClickSoundPlay();
        // Refreshes the white/get overlay from the stored flag before deciding.
        _showStoreCase();
        _goldNum = PlayerPrefs.GetInt("GoldNum",0);
        _itemShow = PlayerPrefs.GetInt("Item" + _skinIndex);
        if (_itemShow>0)
        {
            PlayerPrefs.SetInt("Choose",_skinIndex);
            PlayerPrefs.SetInt("Item"+_skinIndex,1);
            StoreManager.Instance.showChoose();
        }
        else if(_goldNum>=_price)
        {
            StoreManager.Instance.showSureImg(_skinIndex,_price);
        }
        else
        {
            StoreManager.Instance.showGetGoldImg();
        }
    }
}
