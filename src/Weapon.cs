/*
 * Fires the projectile chosen by scoketTypt at the clicked point. A left click while gameState is
 * Running raycasts from the UI camera. On a hit that is not a button, with shots left, it plays
 * the fire trigger, spawns Scoket[scoketTypt] under this object, turns the parent and launches the
 * projectile, spending one shot through PlayerPanel.OnDamage. A click while paused with the weapon
 * panel open closes that panel instead.
 */
using UnityEngine;
/// <summary>
/// 发射炮弹
/// </summary>
public class Weapon : MonoBehaviour
{
   
        public GameObject[] Scoket;
        GameObject go;
        Animator anim;
        float ads;
        Vector3 ms;
    	AudioSource fire;
        // Use this for initialization
        void Start()
        {
        anim = GameObject.Find("gril").GetComponent<Animator>();
	fire=transform.GetComponent<AudioSource>();
        }
    
        // Update is called once per frame
        void Update()
        {
        if (Input.GetMouseButtonDown(0))
        {

            if (PlayerPanel._instance.gameState == GameState.Running)
            {
                Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit rayhit;
                // A click that hits no collider gives no target point, so nothing is fired.
                Physics.Raycast(ray, out rayhit, 100);
                    if (PlayerPanel._instance.Hp > 0 && rayhit.collider != null && rayhit.collider.tag != "Btn")
                    {
                        anim.SetTrigger("Fire1");
                        go = Instantiate(Scoket[WeaponsUI._instance.scoketTypt]) as GameObject;

                        go.transform.parent = transform;
                        go.transform.localPosition = transform.position;
                        go.transform.localScale = Vector3.one;

                        Vector3 dir = transform.position - rayhit.point;

                        // Mathf.Min over a single element is just the distance to the hit point.
                        float dis = Mathf.Min(new float[] { Vector3.Distance(transform.position, rayhit.point) });

                        float disH = Mathf.Abs(rayhit.point.y);

                        if (rayhit.point.y > 0)
                        {
							transform.parent.eulerAngles = Vector3.Slerp(transform.position, new Vector3(0, 0, 40 * disH), 0.8f);
                        }else{
							transform.parent.eulerAngles = Vector3.Slerp(transform.position, new Vector3(0, 0, -40 * disH), 0.8f);
						}
						go.transform.GetComponent<Rigidbody>().isKinematic=false;
						dir.Normalize();
                    PlayerPanel._instance.OnDamage();
					// The normalised dir points from target to muzzle, so -dir aims at the target
					// and speed grows with distance. For example, a target 2 units straight right
					// gives dir (-1, 0, 0), dis 2 and velocity (14, 0, 0); vertical speed uses 9
					// instead of 7.
					go.transform.GetComponent<Rigidbody>().velocity = new Vector3((-dir * 7 * dis).x, (-dir * 9 * dis).y, 0);
				
						go.transform.localEulerAngles = Vector3.zero;
						fire.Play();
                    }
               
                
            }
            else if (PlayerPanel._instance.weaponState == WeaponState.Open)
            {
                PlayerPanel._instance.HideWeapon();
            }
        }
	   
        }

}
