using UnityEngine;

public class hurdlemove : MonoBehaviour {
	
	private  GameObject hurdleobject;
	private GameObject player;
	public  float stopPosition;
	private bool move;
	private bool stop;

	public float Speed;
	
	public static bool Ontrue;
	public static bool Onfalse;
	
	// Use this for initialization
	void Start () {
		
		hurdleobject = this.gameObject;
		Ontrue=false;
		move= true;
		stop= false;
		Onfalse = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Looked up by tag every frame; if no Hero is found, Ontrue keeps its last value.
		player = GameObject.FindGameObjectWithTag ("Hero");
		
		if(player != null)
		{
				float dist = player.transform.position.z - hurdleobject.transform.position.z;
				// Moves while the player is up to 75 units short of the hurdle or up to 15 past
				// it. Ontrue is static, so it is shared by all hurdles.
				if(dist < 15 && dist > -75)
				{
						Ontrue=true;
				}
				else
				{
						
						Ontrue=false;
				}
		}
		
		if(Ontrue)
		{
			// Speed is in units per frame along local back.
			hurdleobject.transform.Translate(Vector3.back*Speed);
			
			// Past stopPosition the step is taken back, so the hurdle stays there.
			if(hurdleobject.transform.localPosition.z < stopPosition)
			{
				hurdleobject.transform.Translate(Vector3.forward*Speed);
				 
				Debug.Log(move);
			}
			
		}
		
	}
	            
}
