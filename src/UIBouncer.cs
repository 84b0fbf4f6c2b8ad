/*
 * Drops a UI object under gravity onto floorHeight and bounces it once StartBouce is called,
 * playing the bounce clip on the first floor contact.
 */
using UnityEngine;
using TelriFen.Client;

public class UIBouncer : MonoBehaviour {

	public float floorHeight;

	private bool	startBounce		= false;
	private bool	bTouchGnd		= false;
	
	public Vector3 velocity = Vector3.zero;
	public float sleepThreshold = 0.05f;
	
	public float bounceCoef = 0.4f;
	
	public float gravity = -9.8f;


	void OnDisable()
	{
		// Lets the clip play again after the object is re-enabled.
		bTouchGnd = false;
	}
	
	void FixedUpdate()
	{
		if ( !startBounce )
			return;
		
		// Keeps moving while the object is fast enough or still above the floor.
		if( velocity.magnitude > sleepThreshold || transform.position.y > floorHeight )
		{
			velocity.y += gravity * Time.fixedDeltaTime;
			transform.position += velocity * Time.fixedDeltaTime;
		}
		
		if ( transform.position.y <= floorHeight )
		{
			if( !bTouchGnd )
			{
				bTouchGnd = true;
				MainGameX.Instance.AudioManager.PlaySound( PaneManagerX.Instance.ClipPanelBouncing);
			}
			
			Vector3 tmp = transform.position;
			tmp.y = floorHeight;
			transform.position = tmp;
			// Reflects and damps the whole velocity: landing with a y speed of -5 leaves +2 when
			// bounceCoef is 0.4.
			velocity.y = -velocity.y;
			velocity *= bounceCoef;
		}
	}
	
	[ContextMenu("Start Bounce")]
	public void	StartBouce()
	{
		startBounce = true;
	}
	
	[ContextMenu("Reset Settings")]
	public void ResetSettings()
	{
		velocity		= Vector3.zero;
		floorHeight		= 0;
		sleepThreshold	= 0.05f;
		bounceCoef		= 0.4f;
		gravity			= -9.8f;
	}
}
