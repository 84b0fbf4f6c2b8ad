/*
 * Tracks the player's laddoo pickups and same-color streak. OnTriggerEnter applies the saver's
 * single-color flags, then calls CheckLaddoo. CheckLaddoo either adds laddoos directly under a
 * magnet or grows a streak through AddLaddoosInCombo, where reaching three releases the pending
 * laddoos into TotalLaddoos. MainScore and bonusScore scale with the streak. Past three, a
 * ten-second timer in Update trims the streak. The counters are static, so they are shared and
 * reset by any Start.
 */
using UnityEngine;

public class LadooMec : MonoBehaviour {

	public enum LaddooType
	{
		Unknown = -1,
		/// <summary>
		/// Start is an alias of Yellow (0) and End of White (2), so yellow pickups pass Start and
		/// it compares equal to Yellow.
		/// </summary>
		Start = Yellow,
		Yellow = 0,
		Orange = 1,
		White = 2,
		End = White
	}
	public static int TotalLaddoos;
	[HideInInspector]
	public int bonusScore = 5;
	public static int LaddoosCombo;
	public static float ComboTimer;
	private bool timerstate;
	public static int MainScore;
	public static bool IsfillBar;
	public bool LaddoCollectOrange ;
	public bool LaddoCollectYellow ;
	public bool LaddoCollectWhite ;
	private int nLaddoosForCombo = 3;
	public LaddooType LaddooPicked = LaddooType.Unknown;
	bool bComboActive = false;
	
	// Use this for initialization
	void Start () {
		MainScore=1;
		TotalLaddoos = 0;
			LaddoosCombo = 0;
			bComboActive = false;
			ComboTimer = 0;
			timerstate = false;
		LaddoCollectYellow=false;
		LaddoCollectOrange=false;
		LaddoCollectWhite=false;
	}
	
	private void LadooScoreFunction()
	{
		// The test is strictly greater, so the timer starts only at a streak of four.
		if (LaddoosCombo > nLaddoosForCombo) {
			ComboTimer = 10;
			timerstate = true;
		}
	}

	public void AddLaddoosOnAbility()
	{
			// Moves the pending combo count into the total and starts a fresh streak; an active
			// combo has already added its laddoos pick by pick.
			if (!bComboActive)
				AddLaddoos(LaddoosCombo);
		LaddoosCombo = 0;
		bComboActive = false;
	}
	private void AddLaddoos(int amount)
	{
		TotalLaddoos += amount;
		TelriFen.Client.MainGameX.Instance.OnLaddooCollected();
	}
	
	private void AddLaddoosInCombo(LaddooType type, int amount)
	{
		LaddoosCombo += amount;
		// Below the threshold, picks stay pending in LaddoosCombo. With single picks, the third
		// releases all 3 at once and each later pick adds just its own amount. With double bonus
		// the streak goes 2 then 4, releasing 4.
		if (LaddoosCombo >= nLaddoosForCombo) {
			if(!bComboActive)
			{
				bComboActive = true;
				AddLaddoos(LaddoosCombo);
				TelriFen.Client.PaneManagerX.Instance.GameScreen.LaddooScoreMove();
			}
			else
			{
				AddLaddoos(amount);
			}
		}
		TelriFen.Client.MainGameX.Instance.OnLaddooAddedInCombo(type,LaddoosCombo);
		TelriFen.Client.PaneManagerX.Instance.GameScreen.OnAddLaddoosInCombo(LaddoosCombo,type,amount);
	}
	
	// Update is called once per frame
	void Update () {
		// For example, a streak of 6 counts down ten seconds, then drops to 5 with MainScore 5 and
		// restarts the timer. Once the streak reaches 3, the timer stops and the streak stays.
		if (timerstate) {
							if(LaddoosCombo <= nLaddoosForCombo)
							{
								ComboTimer = 0;
								timerstate = false;
							}
							else
							{
								ComboTimer -= Time.deltaTime;
							}
			
							if (ComboTimer <= 0) {
								IsfillBar=true;
								
								if (LaddoosCombo > nLaddoosForCombo) {
									LaddoosCombo--;
									MainScore = (LaddoosCombo >= nLaddoosForCombo) ? LaddoosCombo : 1;
									ComboTimer = 10f;
									
									
								} else {
									
									ComboTimer = 0;
									timerstate = false;
								}
							}
				}
	}

	private void CheckLaddoo(LaddooType type)
	{
		TelriFen.Client.MainGameX.Instance.Human.OnLaddooPicked();

		// Under a magnet the streak is bypassed: 1 or 2 laddoos go straight to the total and a
		// fixed score of 5 is reported, with LaddooPicked and the combo left untouched.
		if (TelriFen.Client.MainGameX.Instance.Human.IsMagnetAttached) {
						if (TelriFen.Client.MainGameX.Instance.Human.IsDoubleBonusAttached) {
								AddLaddoos (2);
						} else {
								AddLaddoos (1);
						} //end if
						TelriFen.Client.MainGameX.Instance.OnLaddooCollected (5);
						return;
				} //end if

		// Switching color ends the streak, and the break is reported only if the streak had
		// reached the threshold.
		if (LaddooPicked != type) {
						LaddooPicked = type;
						if (LaddoosCombo >= nLaddoosForCombo) {
								TelriFen.Client.MainGameX.Instance.Human.OnComboBreak ();
						}
						LaddoosCombo = 0;
						bComboActive = false;
				}
		
		if (TelriFen.Client.MainGameX.Instance.Human.IsDoubleBonusAttached)
			AddLaddoosInCombo(type, 2);
		else
			AddLaddoosInCombo(type, 1);
		// For example, a streak of 4 gives MainScore 4 and a bonus of 20, while a streak of 2
		// gives 1 and 5.
		MainScore = (LaddoosCombo >= nLaddoosForCombo) ? LaddoosCombo : 1;
		bonusScore = (LaddoosCombo >= nLaddoosForCombo) ? LaddoosCombo*5 : 5;
		TelriFen.Client.MainGameX.Instance.OnLaddooCollected(bonusScore);
		LadooScoreFunction ();
	}

	public int GetBonusScore()
	{
		return bonusScore;
	}
	void OnTriggerEnter(Collider collider) 
	{
		if (collider.CompareTag ("YellowLaddoo") && LaddoCollectYellow) {
			CheckLaddoo(LaddooType.Start);
		}
		else if(collider.CompareTag("WhiteLaddoo") && LaddoCollectWhite){
			CheckLaddoo(LaddooType.White);
		}
		else if(collider.CompareTag("OrangeLaddoo") && LaddoCollectOrange){
			
			CheckLaddoo(LaddooType.Orange);
		}
		else if(LaddoCollectOrange){
			if(collider.CompareTag("WhiteLaddoo"))
			{
				TelriFen.Client.PaneManagerX.Instance.GameScreen.ActivateLaddooSaverSlider ( false);
				LaddoCollectYellow = false;
				LaddoCollectOrange = false;
			}
			if(collider.CompareTag("YellowLaddoo")){
				TelriFen.Client.PaneManagerX.Instance.GameScreen.ActivateLaddooSaverSlider ( false);
				LaddoCollectOrange = false;
				LaddoCollectWhite = false;
			}
		}
		else if(LaddoCollectWhite){
			if(collider.CompareTag("OrangeLaddoo"))
			{
				TelriFen.Client.PaneManagerX.Instance.GameScreen.ActivateLaddooSaverSlider ( false);
				LaddoCollectYellow = false;
				LaddoCollectWhite = false;
			}
			if(collider.CompareTag("YellowLaddoo")){
				TelriFen.Client.PaneManagerX.Instance.GameScreen.ActivateLaddooSaverSlider ( false);
				LaddoCollectOrange = false;
				LaddoCollectWhite = false;
			}
		}
		else if(LaddoCollectYellow){
			if(collider.CompareTag("OrangeLaddoo"))
			{
				TelriFen.Client.PaneManagerX.Instance.GameScreen.ActivateLaddooSaverSlider ( false);
				LaddoCollectYellow = false;
				LaddoCollectWhite = false;
			}
			if(collider.CompareTag("WhiteLaddoo")){
				TelriFen.Client.PaneManagerX.Instance.GameScreen.ActivateLaddooSaverSlider ( false);
				LaddoCollectYellow = false;
				LaddoCollectOrange = false;
			}
		}
		else if(!LaddoCollectYellow && !LaddoCollectOrange && !LaddoCollectWhite){
			if(collider.CompareTag("OrangeLaddoo"))
			{
				CheckLaddoo(LaddooType.Orange);
				LaddoCollectYellow = false;
				LaddoCollectWhite = false;
			}
			if(collider.CompareTag("WhiteLaddoo")){
				CheckLaddoo(LaddooType.White);
				LaddoCollectYellow = false;
				LaddoCollectOrange = false;
			}
			if(collider.CompareTag("YellowLaddoo")){
				CheckLaddoo(LaddooType.Start);
				LaddoCollectOrange = false;
				LaddoCollectWhite = false;
			}
		}
	}
}
