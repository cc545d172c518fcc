/*
 * Weapon selection panel with five buttons that choose the projectile used by the firing scripts.
 * The first three set ballTypt, show gril[0] and the matching head weapon. The last two set
 * scoketTypt, show gril[1] and change the weapon sprite. Weapons 3 to 5 cost 1, 5 and 10 diamonds,
 * refill Hp to 3 and reactivate the ammo icons, or open the buy panel when the balance is too low.
 * Each button restyles the first three Hparr icons.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 武器面板
///控制 武器状态
/// </summary>
public class WeaponsUI : MonoBehaviour
{
        public static WeaponsUI _instance;
        UIButton Btnweapon1;
        UIButton Btnweapon2;
        UIButton Btnweapon3;
        UIButton Btnweapon4;
        UIButton Btnweapon5;
	/// <summary>
	/// Indexes Weapon's Scoket array and selects arrow's explosion prefab.
	/// </summary>
	public int scoketTypt;
	/// <summary>
	/// Indexes the Scoket array of test.
	/// </summary>
	public int ballTypt;
	void Awake(){
		_instance = this;	
	}
        // Use this for initialization
        void Start()
        {
        Btnweapon1 = transform.Find("Btnweapon1").GetComponent<UIButton>();
        Btnweapon2 = transform.Find("Btnweapon2").GetComponent<UIButton>();
        Btnweapon3 = transform.Find("Btnweapon3").GetComponent<UIButton>();
        Btnweapon4 = transform.Find("Btnweapon4").GetComponent<UIButton>();
        Btnweapon5 = transform.Find("Btnweapon5").GetComponent<UIButton>();
        Btnweapon1.onClick.Add(new EventDelegate(this, "OnBtnweapon1"));
        Btnweapon2.onClick.Add(new EventDelegate(this, "OnBtnweapon2"));
        Btnweapon3.onClick.Add(new EventDelegate(this, "OnBtnweapon3"));
        Btnweapon4.onClick.Add(new EventDelegate(this, "OnBtnweapon4"));
        Btnweapon5.onClick.Add(new EventDelegate(this, "OnBtnweapon5"));
        }
    
        // Update is called once per frame
        void Update()
        {
    
        }

        void OnBtnweapon1()
        {
	// The free weapons change the icons but leave Hp and the hidden icons as they are, so shots
	// already spent stay spent.
	ballTypt = 0;
	PlayerPanel._instance.gril [1].SetActive (false);
	PlayerPanel._instance.gril [0].SetActive (true);
	PlayerPanel._instance.HideAndShow (0);
	// These loops assume Hparr holds at least three icons.
	for (int i = 0; i<=2; i++) {
		PlayerPanel._instance.Hparr[i].GetComponent<UISprite>().spriteName = "斧头";
		PlayerPanel._instance.Hparr[i].GetComponent<UISprite>().width=100;
		PlayerPanel._instance.Hparr[i].GetComponent<UISprite>().height=42;
	}
        }

        void OnBtnweapon2()
        {
	PlayerPanel._instance.gril [1].SetActive (false);
	PlayerPanel._instance.gril [0].SetActive (true);
	PlayerPanel._instance.HideAndShow (1);
	ballTypt = 1;
	for (int i = 0; i<=2; i++) {
		PlayerPanel._instance.Hparr[i].GetComponent<UISprite>().spriteName = "棒球杆";
		PlayerPanel._instance.Hparr[i].GetComponent<UISprite>().width=100;
		PlayerPanel._instance.Hparr[i].GetComponent<UISprite>().height=42;
	}

        }

        void OnBtnweapon3()
        {
		// Any positive balance is enough because the cost is 1; at 0 or below, the buy panel opens
		// and nothing else changes.
		if (PlayerPanel._instance.DiamondsCount <= 0) {
						PlayerPanel._instance.OnAddDiamonds ();
				} else {
						PlayerPanel._instance.gril [1].SetActive (false);
						PlayerPanel._instance.gril [0].SetActive (true);
						PlayerPanel._instance.HideAndShow (2);
			ballTypt =2;
						PlayerPanel._instance.RemoveDiamond (1);
						// Hp is set to 3 whatever the length of Hparr, and all three icons are
						// made visible again to match.
						PlayerPanel._instance.Hp = 3;
						for (int i = 0; i<=2; i++) {
								PlayerPanel._instance.Hparr [i].GetComponent<UISprite> ().spriteName = "炸弹";
								PlayerPanel._instance.Hparr [i].GetComponent<UISprite> ().width = 80;
								PlayerPanel._instance.Hparr [i].GetComponent<UISprite> ().height = 80;
				PlayerPanel._instance.Hparr[i].SetActive(true);
						}
				}
        }

        void OnBtnweapon4()
        {
		// With 4 diamonds the buy panel opens; with 5 the switch goes through and leaves 0.
		if (PlayerPanel._instance.DiamondsCount < 5) {
						PlayerPanel._instance.OnAddDiamonds ();
				} else {
						PlayerPanel._instance.gril [1].SetActive (true);
						PlayerPanel._instance.gril [0].SetActive (false);
			scoketTypt =0;
						PlayerPanel._instance.RemoveDiamond (5);
						PlayerPanel._instance.weapon.spriteName = "炮";
						PlayerPanel._instance.Hp = 3;
						for (int i = 0; i<=2; i++) {
			PlayerPanel._instance.Hparr[i].GetComponent<UISprite> ().spriteName = "弹";
			PlayerPanel._instance.Hparr [i].GetComponent<UISprite> ().width = 100;
						PlayerPanel._instance.Hparr [i].GetComponent<UISprite> ().height = 42;
				PlayerPanel._instance.Hparr[i].SetActive(true);
						}
				}
        }

        void OnBtnweapon5()
        {
		// Needs 10 diamonds: a balance of 12 leaves 2 after the switch.
		if (PlayerPanel._instance.DiamondsCount < 10) {
						PlayerPanel._instance.OnAddDiamonds ();
				} else {
						PlayerPanel._instance.gril [1].SetActive (true);
						PlayerPanel._instance.gril [0].SetActive (false);
			scoketTypt=1;
						PlayerPanel._instance.RemoveDiamond (10);
				PlayerPanel._instance.weapon.spriteName = "机关炮";
						PlayerPanel._instance.Hp = 3;
						for (int i = 0; i<=2; i++) {
								PlayerPanel._instance.Hparr [i].GetComponent<UISprite> ().spriteName = "机关炮弹";
								PlayerPanel._instance.Hparr [i].GetComponent<UISprite> ().width = 78;
								PlayerPanel._instance.Hparr [i].GetComponent<UISprite> ().height = 56;
				PlayerPanel._instance.Hparr[i].SetActive(true);
						}
				}
        }
}
