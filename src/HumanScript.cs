/*
 * Connects the player character to the game component framework. HumanDef supplies the definition,
 * CreateGameComponent builds the HumanX kept in Human, and collisions and trigger entries are
 * forwarded to it. The prefab and audio clip fields are there for other code to read. ActiveCarpet
 * shows a carpet object after a short delay, with its rotation reset.
 */
using UnityEngine;
using System.Collections;
using TelriFen;
using TelriFen.Client;
using Client = TelriFen.Client;

	public class HumanScript : TelriFen.Client.GameComponentScriptBase {
		
		public HumanDef HumanDef;
		public Client.HumanX Human;

		public GameObject ShieldFxPrefab;
		public GameObject PrefabMagnetCube;
		public GameObject PrefabCarpet;
		public GameObject PrefabBlasterCube;
		
		public AudioClip ClipLaddooEating;
		public AudioClip ClipPickup;

		public AudioClip ClipPickupOver;

		public AudioClip ClipActivateCarpet;
		public AudioClip ClipHitObstacle;
		public AudioClip ClipHitHaystack; 
		public AudioClip ClipComboBreak;
		override public GameComponentDef GameComponentDef
		{
			get
			{
				return this.HumanDef;
			}
		}
		
		override public Client.GameComponentX CreateGameComponent(Client.EntityX entity)
		{
			return this.Human = new Client.HumanX(this);
		}
		
		override public GameComponentParams CreateComponentParams(EntityParams parentParams)
		{
			return CreateComponentParams<HumanParams>(parentParams);
		}
		
		override public Client.GameComponentX GameComponent
		{
			get { return Human; }
		}
		
		void OnCollisionEnter(Collision collision)
		{
			Human.OnCollisionEnter(collision);
		}   
		
		void OnTriggerEnter(Collider collider)
		{
			Human.OnTriggerEnter (collider);
		}
		
		void OnTriggerExit(Collider collider)
		{
		}
		
		void Update()
		{
			// Debug aid: while A is held, it logs both life saver flags of
			// MainGameX.Instance.Human every frame.
			if(Input.GetKey(KeyCode.A) == true)
			{
				Debug.Log("TelriFen.Client.MainGameX.Instance.Human.IsLifeSaverAttached"+TelriFen.Client.MainGameX.Instance.Human.IsLifeSaverAttached);
				Debug.Log("TelriFen.Client.MainGameX.Instance.Human.IsLifeSaverFinish"+TelriFen.Client.MainGameX.Instance.Human.IsLifeSaverFinish);
			}
			if(TelriFen.Client.MainGameX.Instance !=null)
			{
			}
		}

		public void ActiveCarpet(GameObject carpet)
		{
			// Starting the coroutine by its name lets StopCoroutine("Active") cancel a pending
			// activation.
			StartCoroutine ("Active", carpet);
		}

		IEnumerator Active(GameObject carpet)
		{
			// The delay is 0.2 seconds of scaled game time.
			yield return new WaitForSeconds (0.2f);

			// Sets the world rotation to identity before the carpet is shown, so it appears
			// upright however it was left.
			carpet.transform.rotation = Quaternion.identity;

			carpet.SetActive (true);

		}
	}
