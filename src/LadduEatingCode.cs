/*
 * Steps the renderer's main texture through ladduFrames, showing one frame every frameTime
 * seconds. It either loops, or stops on the last frame and calls SupportMethod.
 */
using UnityEngine;

public class LadduEatingCode : MonoBehaviour {

	public Texture2D[] ladduFrames;	
	private float m_LastFrameTime;
	private int m_CurrFrame;
	public bool loop = false;
	public float frameTime = 1.0f;

	private bool m_Counting = true;

	// Use this for initialization
	void Start () {
		m_LastFrameTime = Time.time;
		// Starting at -1 makes the first step show frame 0.
		m_CurrFrame = -1;
		m_Counting = true;
	}
	
	void Update () 
	{
		if (ladduFrames.Length == 0)	
			return;
		
		if (!m_Counting)
			return;
		
		if(Time.time - m_LastFrameTime >= frameTime) 
		{
			m_CurrFrame = (m_CurrFrame +1) % ladduFrames.Length;
			renderer.material.mainTexture = ladduFrames[m_CurrFrame];
			m_LastFrameTime = Time.time;
			
			// With three frames and no looping, frames 0, 1 and 2 are shown, and counting stops
			// once frame 2 appears.
			if (m_CurrFrame == ladduFrames.Length - 1 && !loop)
			{
				m_Counting = false;
				SupportMethod();
			}
		}			
	}

	public void SupportMethod()
	{
	}
}
