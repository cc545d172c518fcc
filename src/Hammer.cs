/*
 * A hanging hammer that falls and scores when it lands on the boy. When a projectile touches it,
 * arrow calls Hide, which removes the position tween and adds a Rigidbody so physics takes over.
 * OnCollisionEnter then awards 100 points once, on the first touch of the head, body or foot.
 */
using UnityEngine;
/// <summary>
/// 可以掉落的锤子
/// </summary>
public class Hammer : MonoBehaviour
{
		public static Hammer _instance;
		protected Rigidbody rigidbody;
		TweenPosition tween;
		public Color color;
		bool isHammer = true;
		bool isAddScore = true;
		// Use this for initialization
		void Start ()
		{
		// Each Hammer overwrites this in Start, so when several are in the scene, arrow's Hide
		// call reaches only the last one started.
		_instance = this;
				tween = GetComponent<TweenPosition> ();
		}
	
		/// <summary>
		/// Pins the hammer to the z = 0 plane and keeps only its z rotation, so the added Rigidbody
		/// moves it in 2D.
		/// </summary>
		void FixedUpdate ()
		{
				transform.position = new Vector3 (transform.position.x, transform.position.y, 0);
				transform.eulerAngles = new Vector3 (0, 0, transform.eulerAngles.z);
		}

	public  void Hide() {
				Destroy (tween);

				// isHammer makes this one-shot, so a second hit does not add another Rigidbody.
				if (isHammer) {
						rigidbody = gameObject.AddComponent<Rigidbody> ();
						rigidbody.AddForce (Vector3.down * 3 * Time.deltaTime);
						isHammer = false;
				}
		}
		void OnCollisionEnter (Collision other)
		{
				if (other.collider.name == "head" && isAddScore == true) {
						PlayerPanel._instance.PlayMusic ();
						OnDamage ();
						isAddScore = false;
				}if (other.collider.name == "body" && isAddScore == true) {
						PlayerPanel._instance.PlayMusic ();
						OnDamage ();
						isAddScore = false;
				}
		
				if (other.collider.name == "foot" && isAddScore == true) {
						PlayerPanel._instance.PlayMusic ();
						OnDamage ();
						isAddScore = false;
				}
		}

		void OnDamage ()
		{
				UIMgr._instance.Score += 100;

				GameObject go;
				go = Instantiate (Resources.Load ("Prefab/Blood"), PlayerPanel._instance.Boy.transform.position, Quaternion.identity)as GameObject;
				go.transform.eulerAngles = new Vector3 (-90f, 0, 0);
				go.transform.parent = PlayerPanel._instance.Boy.transform.parent;
				Destroy (go, 2.0f);
				PlayerPanel._instance.Head.color = color;
				PlayerPanel._instance.Head.transform.localPosition = new Vector3 (PlayerPanel._instance.Head.transform.localPosition.x, PlayerPanel._instance.Head.transform.localPosition.y - 33, 0);
		}
}
