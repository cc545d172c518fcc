/*
 * Projectile that scores by the part of the boy it hits: body 30, head 50, foot 20. A body, head
 * or foot hit spawns blood, plays both hit sounds and tints that part; a body hit also tilts it.
 * Any other collider just shows the explosion. Either way the projectile then removes itself, and
 * touching the Hammer also drops that hammer.
 */
using UnityEngine;

public class arrow : MonoBehaviour
{
        public Color color;
		/// <summary>
		/// Stops a second scoring hit from the same projectile.
		/// </summary>
		private bool isAddScore=true;
		void OnCollisionEnter (Collision other)
		{
				if (other.collider.name == "body"&& isAddScore==true) {
			initBlood();
						PlayerPanel._instance.OnPlayAudio ();
						PlayerPanel._instance.PlayMusic ();
						PlayerPanel._instance.Boy.color = color;
			PlayerPanel._instance.Boy.transform.localEulerAngles = new Vector3(0,0,-60);
			UIMgr._instance.Score += 30;
			initExplosion ();
			OnDestroy ();
			isAddScore = false;
				} else if (other.collider.name == "head" && isAddScore==true) {
			 		initBlood();
						PlayerPanel._instance.OnPlayAudio ();
						PlayerPanel._instance.PlayMusic ();
			PlayerPanel._instance.Head.color = color;
						UIMgr._instance.Score += 50;
			initExplosion ();
			OnDestroy ();
			isAddScore = false;
				} else if (other.collider.name == "foot" && isAddScore==true) {
						initBlood();
						PlayerPanel._instance.OnPlayAudio ();
						PlayerPanel._instance.PlayMusic ();
						PlayerPanel._instance.FootL.color = color;
						PlayerPanel._instance.FootR.color = color;
						UIMgr._instance.Score += 20;
						initExplosion ();
						OnDestroy ();
			isAddScore = false;
				}else{
			initExplosion();
			OnDestroy();
		}

		if (other.collider.name == "Hammer") {
			Hammer._instance.Hide();
			OnDestroy();
		}
		}
	void FixedUpdate(){
		transform.eulerAngles = new Vector3(0,0,0);
		transform.position = new Vector3(transform.position.x,transform.position.y,0);
	}

	/// <summary>
	/// 初始化爆照特效
	/// </summary>
	void initExplosion(){
		GameObject go;
		// The explosion prefab follows scoketTypt: a value of 1 loads Prefab/BigExplosion1.
		go = Instantiate(Resources.Load("Prefab/BigExplosion"+WeaponsUI._instance.scoketTypt),transform.position,Quaternion.identity) as GameObject;
		Destroy(go,1.0f);
	}

	/// <summary>
	/// 初始化血液特效
	/// </summary>
	void initBlood(){
		GameObject go;
		go = Instantiate(Resources.Load("Prefab/Blood"),PlayerPanel._instance.Boy.transform.position,Quaternion.identity)as GameObject;
		go.transform.eulerAngles = new Vector3(-90f,0,0);
		go.transform.parent = PlayerPanel._instance.Boy.transform.parent;
		Destroy(go,2.0f);
	}
	/// <summary>
	/// 销毁方法
	/// </summary>
	void OnDestroy ()
	{
		// When the projectile goes with Hp at zero, isDestroy lets PlayerPanel.Update open the
		// game-over panel. Unity also calls a method of this name when the object is destroyed.
		if (PlayerPanel._instance.Hp <= 0) {
			PlayerPanel._instance.isDestroy = true;
						
				}
				Destroy (gameObject);        
		}
}
