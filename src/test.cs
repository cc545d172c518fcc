/*
 * Throws the projectile chosen by ballTypt toward the clicked point. A left click while Running,
 * with shots left and not on a button, starts a one-second cooldown, stores the clicked world
 * point, triggers the fire animation and spends a shot. The projectile spawns later, once the base
 * layer is in its Fire state, and clone allows one spawn per click. A click while paused closes an
 * open weapon panel.
 */
using UnityEngine;

public class test : MonoBehaviour
{
        public GameObject[] Scoket;
        GameObject shot;
        Animator anim;
        Vector3 ms;
    	AudioSource knife;
        /// <summary>
        /// A shot is allowed only after Time.time passes nextTime, so the first one needs half a
        /// second of play.
        /// </summary>
        float nextTime = 0.5f;
        float fireTime = 1f;
        bool clone = true;
        // Use this for initialization
        void Start()
        {
        anim = GameObject.Find("gril3").GetComponent<Animator>();
	knife=transform.GetComponent<AudioSource>();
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
                Physics.Raycast(ray, out rayhit, 100);
                if (PlayerPanel._instance.Hp > 0 && (rayhit.collider == null || rayhit.collider.tag != "Btn") && Time.time > nextTime)
                {
	                    nextTime = Time.time + fireTime;
                        ms = Input.mousePosition;
                        ms = UICamera.currentCamera.ScreenToWorldPoint(ms);
	                    clone = true;
                        anim.SetTrigger("fire");
	                   PlayerPanel._instance.OnDamage();
                }
                
            }
            else if (PlayerPanel._instance.weaponState == WeaponState.Open)
            {
				PlayerPanel._instance.HideWeapon();
            }
        }
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Fire") && clone == true)
        {
	   		knife.Play();
            shot = Instantiate(Scoket[WeaponsUI._instance.ballTypt], transform.position, Quaternion.identity) as GameObject; 
       			shot.transform.parent = transform.parent.parent.parent.parent.parent;
			shot.transform.localScale = Vector3.one;
            clone = false;
			shot.GetComponent<Rigidbody>().isKinematic=false;
            Vector3 dir = ms - shot.transform.position;
			// Speed is five times the offset to the target: a target 2 units above the spawn point
			// gives 10 units per second upward.
			shot.GetComponent<Rigidbody>().velocity = (dir) * 5;     
        }
       }

}
