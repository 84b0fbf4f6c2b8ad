/*
 * Tracks the runner's state during a run and reacts to what it touches. Collisions and triggers
 * are sorted by tag or name into coin pickups, power-up pickups, and hits that either kill the
 * player or are absorbed by the life-saver flags. Each timed power-up stores a start time, queues
 * a one-shot timeline event for its length, and shows a slider that is filled from the matching
 * ratio method. The magnet doubles as the carpet: ActivateCarpet starts the magnet and the carpet
 * together, and the magnet's expiry event tears the carpet down. OnInitEnd must run before the
 * carpet methods, because it creates the carpet object they toggle.
 */
using System.Collections;
using Core.Client;
using UnityEngine;

namespace TelriFen.Client
{
    using TimelineEvents          = Core.TimelineEvents;
    using UpgradeType             = UpgradeBase.UpgradeType;

    public class HumanX : GameComponentX
    {
        /// <summary>
        /// Power-up start times, compared against Now. For the blaster, double bonus, laddoo saver
        /// and life saver, a value of 0 means not running, and the ratio methods use this to show
        /// an idle slider as full.
        /// </summary>
        float                       timeBlasterStart;
        float                       timeDoubleBonusStart;
        float                       timeMagnetStart;
        float                       timeShieldStart;
        float                       timeShieldSpeedBoostStart;
        public float                timeLaddooSaverStart;
        public float                timeLifeSaverStart;
        /// <summary>
        /// These flags start true. A Farmer, Haystack or Death hit goes through to its handler only
        /// while IsLifeSaverAttached and IsLifeSaverFinish are both true; any other hit is absorbed
        /// and the flags are reset.
        /// </summary>
        public bool                 IsLifeSaverAttached=true;
        public bool                 IsLifeSaverFinish = true;
        public bool                 IsLaddooSaverAttached = true;
        public bool                 IsLaddooSaverFinish = true;
        public int HitVillagersCount;
        public bool IsLifeSavertouchdeleteall;
        public bool IsLaddooSavertouchdeleteall;
        /// <summary>
        /// Gate for OnPassiveHealthRegen; while it is false, that method returns -1 and changes
        /// nothing.
        /// </summary>
        bool                        isHealthRegenerating;
        public int CurrentLevel;
        UnityEngine.GameObject      shieldFxPrefab;
        UnityEngine.GameObject      objCarpet;
        UnityEngine.SkinnedMeshRenderer         carpetRenderer;
        UnityEngine.GameObject      objMagnet;
        UnityEngine.GameObject      objBlaster;

       
		HumanScript humanscript;
        public LadooMec LaddooMec;
        public LadooMoveTextures game;
        public ObstacleScript obstaclescript;
        /// <summary>
        /// Magnet length in whole units. It is set to half the laddoo combo when the magnet starts,
        /// and OnMagnetDurationOver compares against it.
        /// </summary>
        [HideInInspector]
        public int magnetduration ;

      
         
        /// <summary>
        /// Copies the def from the script and starts the player at full health, with no coins and
        /// no villager hits. Each power-up start time begins at 0, the not-running value.
        /// </summary>
        public HumanX(HumanScript script)
        {
            humanscript                   = script;
			Def                           = script.HumanDef;
            CurrentHp                     = Def.MaxHp;
            isHealthRegenerating          = false;
            GoldCoinCount                 = 0;
            GoldCoinOverall               = 0;
            HitVillagersCount = 0;

            shieldFxPrefab                = script.ShieldFxPrefab;
            timeDoubleBonusStart          = 0.0f;
            timeBlasterStart              = 0.0f;
            timeLaddooSaverStart = 0.0f;
            timeLifeSaverStart = 0.0f;
        }

        public bool IsJumpInProgress
        {
            get;
            set;
        }

        public bool IsSlideInProgress
        {
            get;
            set;
        }

        public bool IsDoubleBonusAttached
        {
            get;
            set;
        }

        public bool IsBlasterAttached
        {
            get;
            set;
        }
        
        public bool IsLaddoSaverAttached
		{
			get;
			set;
		}

        public bool IsMagnetAttached
        {
            get;
            set;
        }

        public bool IsShieldAttached
        {
            get;
            set;
        }

        public bool IsShieldSpeedBoostAttached
        {
            get;
            set;
        }

        public float CurrentHp
        {
            get;
            set;
        }

        public int GoldCoinCount
        {
            get;
            set;
        }

        public int GoldCoinOverall
        {
            get;
            set;
        }

        public HumanDef Def
        {
            get;
            private set;
        }
       

        /// <summary>
        /// Fetches the LadooMec on the same object, then spawns the carpet at the player's position
        /// as a hidden child so it moves with the player. carpetRenderer is cached here for
        /// BlinkCarpet and DeactivateCarpet.
        /// </summary>
        public override void OnInitEnd ()
        {
            base.OnInitEnd ();
			LaddooMec = humanscript.gameObject.GetComponent<LadooMec>();
            objCarpet = Object.Instantiate(humanscript.PrefabCarpet, new Vector3(GameObject.transform.position.x, GameObject.transform.position.y, GameObject.transform.position.z) ,Quaternion.identity) as GameObject;

            objCarpet.transform.parent = GameObject.transform;
            carpetRenderer = objCarpet.GetComponentInChildren<SkinnedMeshRenderer>();
            objCarpet.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shared death path for villager, haystack and death hits. While the magnet is on, the hit
        /// only hides the obstacle's mesh renderers and the run continues. Otherwise it hides the
        /// laddoo UI, kills the controller, plays the hit sound, reports the death, clears the
        /// carpet flag, hides any tooltip, drops the player to y = 0 and sets HP to 0.
        /// </summary>
        void OnHitObstacle(Collider col)
        {
            if (IsMagnetAttached)
            {
                foreach (MeshRenderer r in col.gameObject.GetComponentsInChildren<MeshRenderer>())
                {
                    r.enabled = false;
                }
            }
            else
            {
                LadduCollectionTests.Instance.HideUI();
                LadduCollectionTests.Instance.DelayAdd();

                ControllerX.Death();
                MainGameX.Instance.AudioManager.PlaySound(humanscript.ClipHitObstacle);
               
                MainGameX.Instance.OnPlayerDied(true);
                MainGameX.Instance.isCarpet = false;
                TooltipScript.Instance.HideToolTip();
                humanscript.transform.position = new Vector3(GameObject.transform.position.x, 0.0f, GameObject.transform.position.z);
                CurrentHp = 0;
            }
        }


        void OnHitVillager(Collider col)
        {
            // The count goes up before OnHitObstacle decides anything, so a hit made harmless by
            // the magnet is still counted.
            HitVillagersCount++;
            OnHitObstacle(col);
        }

        void OnHitHaystack(Collider col)
        {
            // Sliding into a haystack is the way through. The life-saver flag, which the caller
            // cleared just before, is set back to true, and the haystack reacts using the player's
            // transform. Any other contact counts as an obstacle hit.
            if (MainGameX.Instance.Controller.IsSliding())
            {
                MainGameX.Instance.Human.IsLifeSaverAttached = true;

                MainGameX.Instance.AudioManager.PlaySound(humanscript.ClipHitHaystack);
                col.gameObject.GetComponent<HaystackScript>().OnHit(GameObject.transform);

            }
            else
            {
                OnHitObstacle(col);
            }
        }

      
        /// <summary>
        /// Physics-contact version of the hazard branches in OnTriggerEnter. For Farmer, Haystack
        /// and Death, a hit reaches its handler only when IsLifeSaverAttached and IsLifeSaverFinish
        /// are both true, and IsLifeSaverAttached is cleared first. For example, with both flags at
        /// their default of true, the first Death contact clears the flag and runs OnHitObstacle.
        /// In the other case the hit is absorbed: IsLifeSavertouchdeleteall is raised and the
        /// finish flag returns to true.
        /// </summary>
        public void OnCollisionEnter(Collision collision)
        {
            if (collision.collider.CompareTag("Farmer"))
            {
                if (MainGameX.Instance.Human.IsLifeSaverAttached == true && IsLifeSaverFinish == true)
                
                {
                    
                    MainGameX.Instance.Human.IsLifeSaverAttached = false;
                    OnHitVillager(collision.collider);
                }
                else
                {
                    Debug.Log("OnCollisionEnter  Farmer IsLifeSavertouchdeleteall ..........." + IsLifeSaverFinish + "    " + MainGameX.Instance.Human.IsLifeSaverAttached);
                    MainGameX.Instance.Human.IsLifeSaverAttached = true;
                    IsLifeSavertouchdeleteall = true;
                    MainGameX.Instance.Human.IsLifeSaverFinish = true;
                }
            }
            else if (collision.collider.CompareTag("Haystack"))
            {
                if (MainGameX.Instance.Human.IsLifeSaverAttached == true && IsLifeSaverFinish == true)
                {
                    
                    MainGameX.Instance.Human.IsLifeSaverAttached = false;
                    OnHitHaystack(collision.collider);
                }
                else
                {
                    // Unlike the Farmer and Death branches, this absorbed haystack hit leaves
                    // IsLifeSaverAttached unchanged.
                    Debug.Log("OnCollisionEnter  Haystack IsLifeSavertouchdeleteall ..........." + IsLifeSaverFinish + "    " + MainGameX.Instance.Human.IsLifeSaverAttached);
                    IsLifeSavertouchdeleteall = true;
                    MainGameX.Instance.Human.IsLifeSaverFinish = true;
                }

            }


            else if (collision.collider.CompareTag("Death"))
            {
                if (MainGameX.Instance.Human.IsLifeSaverAttached == true && IsLifeSaverFinish == true)
                {
                 
                    MainGameX.Instance.Human.IsLifeSaverAttached = false;
                    OnHitObstacle(collision.collider);
                }
                else
                {
                    MainGameX.Instance.Human.IsLifeSaverAttached = true;
                    IsLifeSavertouchdeleteall = true;
                    MainGameX.Instance.Human.IsLifeSaverFinish = true;
                }
            }
        }

        /// <summary>
        /// Sorts trigger contacts: gold coins by object name, and power-ups and hazards by tag.
        /// Only the first matching branch runs.
        /// </summary>
        public void OnTriggerEnter (Collider collider)
        {
            if (collider.name == "GoldCoin")
            {
                GoldCoinCount++;
                DevX.Instance.Watch ("Gold", GoldCoinCount, 0.5f);
                // Disabling the coin's collider stops the same coin from being counted again on a
                // later trigger.
                collider.enabled = false;
            }
			else if (collider.CompareTag ("blaster"))
			{
                // A blaster pickup is ignored while the carpet is active.
                if (!MainGameX.Instance.isCarpet)
                {
                    OnHitBlasterPickup();
                }
			}
            else if (collider.CompareTag ("DoubleBonus"))
			{
				OnAttachDoubleBonus ();
			}
			else if (collider.CompareTag ("ShieldSpeedBoost"))
			{
				OnAttachShieldSpeedBoost (collider.transform.position);
			}
			else if (collider.CompareTag ("Shield"))
			{
				OnAttachShield (collider.transform.position);
			}
			else if (collider.CompareTag ("Farmer"))
			{
                // Same life-saver gate as in OnCollisionEnter, applied to trigger colliders.
                if (MainGameX.Instance.Human.IsLifeSaverAttached == true && IsLifeSaverFinish == true)
                
				{
                    MainGameX.Instance.Human.IsLifeSaverAttached = false;
                    OnHitVillager (collider);
				}
				else
				{
					MainGameX.Instance.Human.IsLifeSaverAttached = true;
															IsLifeSavertouchdeleteall = true;
                    MainGameX.Instance.Human.IsLifeSaverFinish = true;
				}
			}
			else if (collider.CompareTag ("Haystack"))
			{
                if (MainGameX.Instance.Human.IsLifeSaverAttached == true && IsLifeSaverFinish == true)
                {
                    MainGameX.Instance.Human.IsLifeSaverAttached = false;
                    OnHitHaystack(collider);
                }
                else
                {
                    // As in the collision version, an absorbed haystack hit leaves
                    // IsLifeSaverAttached as it is.
                    IsLifeSavertouchdeleteall = true;
                    MainGameX.Instance.Human.IsLifeSaverFinish = true;
                }
			}
          
			else if (collider.CompareTag ("Death"))
			{
                if (MainGameX.Instance.Human.IsLifeSaverAttached == true && IsLifeSaverFinish == true)
                {
                  
                    MainGameX.Instance.Human.IsLifeSaverAttached = false;
                    OnHitObstacle(collider);
                }
                else
                {
                    MainGameX.Instance.Human.IsLifeSaverAttached = true;
                    IsLifeSavertouchdeleteall = true;
                    MainGameX.Instance.Human.IsLifeSaverFinish = true;
                }
			}
        }

		public void OnLaddooPicked()
		{
            MainGameX.Instance.AudioManager.PlaySound(humanscript.ClipLaddooEating);
		}

		public void OnComboBreak()
		{
            MainGameX.Instance.AudioManager.PlaySound(humanscript.ClipComboBreak);
            MainGameX.DisableAudiomess = true;
		}

        /// <summary>
        /// Plays the pickup sound when a power-up starts and the pickup-over sound when it ends;
        /// both the attach and expiry paths call it.
        /// </summary>
        void OnAttachAbility(bool bAttach)
        {
            if (bAttach)
            {
                MainGameX.Instance.AudioManager.PlaySound(humanscript.ClipPickup);
            }
            else
            {
                MainGameX.Instance.AudioManager.PlaySound(humanscript.ClipPickupOver);
            }
        }
        
        /// <summary>
        /// The life saver's length comes from the UpgradeType.Start duration, and a duration of 0
        /// makes the pickup do nothing. Each pickup moves the start time forward and queues a fresh
        /// expiry event.
        /// </summary>
        public void OnHitLifeSavePickup()
        {
            float duration = MainGameX.Instance.UpgradesInfo.GetDuration(UpgradeType.Start);

            if (duration > 0)
            {
                timeLifeSaverStart = Now;
                OnAttachAbility(true);
                BaseObjX.Timeline.AddSingleEvent(OnLifeSaverDurationOver, duration);
                PaneManagerX.Instance.GameScreen.ActivateLifeSaverSlider(true);
            }
        }

        /// <summary>
        /// Fraction of the life saver left, for the slider: 1 minus elapsed time over duration, or
        /// 1 while the start time is 0. With duration 10, start 20 and Now 24, the result is 1 -
        /// 0.4 = 0.6.
        /// </summary>
        public float GetLifeSaverDurationRatio()
        {
            float x = 0.0f;
            if (timeLifeSaverStart > 0)
            {
                x = (Now - timeLifeSaverStart) / MainGameX.Instance.UpgradesInfo.GetDuration(UpgradeType.Start);
            }

            return 1.0f - x;
        }

        void OnLifeSaverDurationOver()
        {

            // A new pickup moves the start time forward, so the event queued by the earlier pickup
            // fails this test and does nothing. The 0.1 slack lets an event that fires slightly
            // early still count. For example, pickups at 10 and 15 with duration 8 queue events at
            // 18 and 23: at 18 the test is 18 >= 22.9, which is false, and at 23 it passes.
            if( Now >= timeLifeSaverStart + MainGameX.Instance.UpgradesInfo.GetDuration(UpgradeType.Start) - 0.1f)
            {
                timeLifeSaverStart = 0;
                PaneManagerX.Instance.GameScreen.ActivateLifeSaverSlider(false);
                // On expiry both life-saver flags go back to true, the same state as their field
                // defaults.
                MainGameX.Instance.Human.IsLifeSaverAttached = true;
                IsLifeSaverFinish = true;
                    }
        }

        /// <summary>
        /// Same pattern as the life saver, using the X10Multiplier duration; here it only sets the
        /// start time and drives the laddoo saver slider.
        /// </summary>
        public void OnHitLaddooSavePickup()
        {
            float duration = MainGameX.Instance.UpgradesInfo.GetDuration(UpgradeType.X10Multiplier);

            if (duration > 0)
            {
                timeLaddooSaverStart = Now;
                OnAttachAbility(true);
                BaseObjX.Timeline.AddSingleEvent(OnLaddooSaverDurationOver, duration);
                PaneManagerX.Instance.GameScreen.ActivateLaddooSaverSlider(true);
            }
        }

        /// <summary>
        /// Same ratio rule as GetLifeSaverDurationRatio, measured against the X10Multiplier
        /// duration.
        /// </summary>
        public float GetLaddooSaverDurationRatio()
        {
            float x = 0.0f;
            if (timeLaddooSaverStart > 0)
            {
                x = (Now - timeLaddooSaverStart) / MainGameX.Instance.UpgradesInfo.GetDuration(UpgradeType.X10Multiplier);
            }

            return 1.0f - x;
        }

        void OnLaddooSaverDurationOver()
        {
            // Same stale-event test as the life saver expiry; when it passes, it only clears the
            // start time and hides the slider.
            if (Now >= timeLaddooSaverStart + MainGameX.Instance.UpgradesInfo.GetDuration(UpgradeType.X10Multiplier) - 0.1f)
            {
                timeLaddooSaverStart = 0;
                PaneManagerX.Instance.GameScreen.ActivateLaddooSaverSlider(false);
            }
        }

        /// <summary>
        /// Each pickup with a positive duration restarts the timer, but the blaster cube is spawned
        /// only when none is attached, so picking it up again extends the blaster instead of adding
        /// a second cube. The cube appears 10 units ahead on z and is parented to the player. The
        /// achievement call runs even when the duration is 0.
        /// </summary>
        public void OnHitBlasterPickup()
        {
            float duration = MainGameX.Instance.UpgradesInfo.GetDuration(UpgradeType.LaddooBlaster);

            if (duration > 0)
            {
                timeBlasterStart = Now;
                if (!IsBlasterAttached)
                {
                    IsBlasterAttached = true;
                   GameObject blasterCube;
                    blasterCube = Object.Instantiate(humanscript.PrefabBlasterCube, new Vector3(GameObject.transform.position.x, GameObject.transform.position.y, GameObject.transform.position.z + 10), Quaternion.identity) as GameObject;

                    blasterCube.transform.parent = this.humanscript.gameObject.transform;

                }
                OnAttachAbility(true);
                BaseObjX.Timeline.AddSingleEvent(OnBlasterDurationOver, duration);
                PaneManagerX.Instance.GameScreen.ActivateBlasterSlider(true);
            }

            BaseObjX.World.Achievements.OnBlasterPickup();
        }

        void OnBlasterDurationOver()
        {
            // Same stale-event test as the other timed power-ups; when it passes, the blaster flag
            // drops and the pickup-over sound plays.
            if (Now >= timeBlasterStart + MainGameX.Instance.UpgradesInfo.GetDuration(UpgradeType.LaddooBlaster) - 0.1f)
            {
                timeBlasterStart = 0;
                IsBlasterAttached = false;
                OnAttachAbility(false);
                PaneManagerX.Instance.GameScreen.ActivateBlasterSlider (false);
            }
        }

        /// <summary>
        /// Remaining blaster fraction, 1 when idle, using the same formula as
        /// GetLifeSaverDurationRatio.
        /// </summary>
        public float GetBlasterDurationRatio()
        {
            float x = 0.0f;
            if (timeBlasterStart > 0)
            {
                x = (Now - timeBlasterStart) / MainGameX.Instance.UpgradesInfo.GetDuration(UpgradeType.LaddooBlaster);
            }

            return 1.0f - x;
        }

        /// <summary>
        /// The pickup sound plays before the duration check, so it plays even when no duration is
        /// granted; the achievement call also runs in both cases.
        /// </summary>
        public void OnAttachDoubleBonus()
        {
            OnAttachAbility(true);
            float duration = MainGameX.Instance.UpgradesInfo.GetDuration (UpgradeType.DoubleBonus);

            if (duration > 0)
            {
                IsDoubleBonusAttached = true;
                timeDoubleBonusStart = Now;
                BaseObjX.Timeline.AddSingleEvent (OnDoubleBonusDurationOver, duration);
                PaneManagerX.Instance.GameScreen.ActivateLadooSlider (true);
            }

            BaseObjX.World.Achievements.OnDoubletPickup();
        }

        public void OnDoubleBonusDurationOver()
        {
            // Same stale-event test, measured against the DoubleBonus duration.
            if( Now >= timeDoubleBonusStart + MainGameX.Instance.UpgradesInfo.GetDuration(UpgradeType.DoubleBonus) - 0.1f)
            {
                timeDoubleBonusStart = 0;
                IsDoubleBonusAttached = false;
                OnAttachAbility(false);
                PaneManagerX.Instance.GameScreen.ActivateLadooSlider (false);
            }
        }

        /// <summary>
        /// Remaining double-bonus fraction for the laddoo slider, 1 when idle.
        /// </summary>
        public float GetDoubleBonusRatio()
        {
            float x = 0.0f;

            if (timeDoubleBonusStart > 0)
            {
                x = (Now - timeDoubleBonusStart) / MainGameX.Instance.UpgradesInfo.GetDuration(UpgradeType.DoubleBonus);
            }

            return 1.0f - x;
        }

        /// <summary>
        /// The magnet lasts half the current laddoo combo in integer math, so a combo of 9 gives 4.
        /// When the magnet starts, a magnet cube is spawned as a child of the player,
        /// AddLaddoosOnAbility runs, and the expiry event is queued at magnetduration + 0.1. That
        /// extra 0.1 lets OnMagnetDurationOver's test, which has no slack, pass; with a combo of 9
        /// the event comes at 4.1.
        /// </summary>
        public void OnAttachMagnet()
        {
            magnetduration = LadooMec.LaddoosCombo;
            magnetduration = magnetduration / 2;
            Debug.Log("magnetduration"+magnetduration);
            if( magnetduration/2 > 0)
            {
                GameObject magnetCube ;
                magnetCube = Object.Instantiate(humanscript.PrefabMagnetCube, new Vector3(GameObject.transform.position.x, GameObject.transform.position.y, GameObject.transform.position.z), Quaternion.identity) as GameObject;
                magnetCube.transform.parent = GameObject.transform;
                LaddooMec.AddLaddoosOnAbility();
            
                IsMagnetAttached = true;
                timeMagnetStart = Now;
                BaseObjX.Timeline.AddSingleEvent(OnMagnetDurationOver, magnetduration + 0.1f);
            }
        }

        void StartBlinkingCarpet()
        {
            startBlinking = true;
            humanscript.StartCoroutine(BlinkCarpet());
        }
        bool startBlinking;

        /// <summary>
        /// While the magnet is on, flips the carpet renderer once and then waits 0.5 seconds;
        /// otherwise it only waits. DeactivateCarpet turns the renderer back on, so a carpet left
        /// hidden here is visible next time.
        /// </summary>
        IEnumerator BlinkCarpet()
        {
            startBlinking = true;
            if (IsMagnetAttached)
            {
                
                carpetRenderer.enabled = !carpetRenderer.enabled;
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
                
            }
        }

        /// <summary>
        /// Ending the magnet also tears down the carpet, which ties the carpet's lifetime to the
        /// magnet.
        /// </summary>
        public void OnMagnetDurationOver()
        {
            if (Now >= timeMagnetStart + magnetduration)
            {
                IsMagnetAttached = false;
                DeactivateCarpet();
            }
        }

        /// <summary>
        /// Unlike the upgrade-based power-ups, the shield's length comes from Def.DurationShield. A
        /// visual effect is spawned at the pickup position, given the player's z velocity so it
        /// keeps pace, and destroyed after 2 seconds whatever the shield's length.
        /// </summary>
        public void OnAttachShield(Vector3 position)
        {
            IsShieldAttached = true;
            timeShieldStart = Now;
            BaseObjX.Timeline.AddSingleEvent (OnShieldDurationOver, Def.DurationShield);
            MainGameX.Instance.ShieldAbility (true, Def.DurationShield);

            GameObject fxShield = Object.Instantiate (shieldFxPrefab, position, Quaternion.Euler (0, 0, 0)) as GameObject;
            FxScript fxScript = fxShield.GetComponentInChildren<FxScript> ();

            if (fxScript != null)
            {
                fxScript.SetVelocity (GameObject.rigidbody.velocity.z);
            }

            Object.Destroy( fxShield, 2.0f );
        }

        public void OnShieldDurationOver()
        {
            // Same stale-event test, measured against Def.DurationShield.
            if( Now >= timeShieldStart + Def.DurationShield - 0.1f)
            {
                IsShieldAttached = false;
                MainGameX.Instance.ShieldAbility(false, 0.0f);
            }
        }

        /// <summary>
        /// Same as OnAttachShield but with the speed-boost duration; the effect gets the player's z
        /// velocity plus 10.
        /// </summary>
        public void OnAttachShieldSpeedBoost(Vector3 position)
        {
            IsShieldSpeedBoostAttached = true;
            timeShieldSpeedBoostStart = Now;
			BaseObjX.Timeline.AddSingleEvent (OnShieldSpeedBoostDurationOver, Def.DurationShieldSpeedBoost);
			MainGameX.Instance.ShieldSpeedBoostAbility (true, Def.DurationShieldSpeedBoost);

			GameObject fxShield = Object.Instantiate (shieldFxPrefab, position, Quaternion.Euler (0, 0, 0)) as GameObject;
			FxScript fxScript = fxShield.GetComponentInChildren<FxScript> ();

			if (fxScript != null)
			{
				fxScript.SetVelocity (GameObject.rigidbody.velocity.z + 10);
			}

			Object.Destroy (fxShield, 2.0f);
        }

        public void OnShieldSpeedBoostDurationOver()
        {
			if( Now >= timeShieldSpeedBoostStart + Def.DurationShieldSpeedBoost - 0.1f)
			{
				IsShieldSpeedBoostAttached = false;
				MainGameX.Instance.ShieldSpeedBoostAbility(false, 0.0f);
			}
        }

        /// <summary>
        /// Adds HealRegenAmount once per call while regen is on. It returns 1 while HP is still
        /// below MaxHp, and -1 when regen is off or HP has reached the cap, which is then clamped
        /// and ends regen. With MaxHp 100, HP 95 and an amount of 10, HP becomes 105, is clamped to
        /// 100, and -1 is returned.
        /// </summary>
        public float OnPassiveHealthRegen()
        {
            if (!isHealthRegenerating)
            {
                return -1;
            }

            CurrentHp += Def.HealRegenAmount;
            ClientObj.Dev.Text("Regenerating");

            if (CurrentHp < Def.MaxHp)
            {
                isHealthRegenerating = true;
                return 1;
            }
            else
            {
                CurrentHp = Def.MaxHp;
                isHealthRegenerating = false;
                return -1;
            }
        }


	    public int GetCurrentLevel()
	    {
			return CurrentLevel;
	    }



        /// <summary>
        /// Does nothing while a magnet is already on. The combo is read before OnAttachMagnet,
        /// which calls AddLaddoosOnAbility, so the eating animation gets the earlier value. Once
        /// the magnet starts, the controller enters carpet mode, both booster buttons are hidden
        /// until DeactivateCarpet, and the carpet object is passed to HumanScript.
        /// </summary>
        public void ActivateCarpet()
        {
            if (!IsMagnetAttached)
            {
                int laddooCombo = LadooMec.LaddoosCombo;
                OnAttachMagnet();
                // A combo below 4 starts no magnet, and so no carpet.
                if (!IsMagnetAttached)
                    return;
                MainGameX.Instance.Controller.ActivateCarpet(true);
                GameScreenX.objLaddoobooster.SetActive(false);
                GameScreenX.objLifebooster.SetActive(false);
                humanscript.ActiveCarpet(objCarpet);
                BaseObjX.World.Achievements.OnActivateCarpet();
                PaneManagerX.Instance.GameScreen.PlayLadooEatingAnimation(LadooMec.LaddooType.Orange, laddooCombo);
                MainGameX.Instance.AudioManager.PlaySound(humanscript.ClipActivateCarpet);
            }
        }

        /// <summary>
        /// Undoes ActivateCarpet and also clears MainGameX.isCarpet. The renderer is switched back
        /// on so a blink that left it hidden does not carry into the next carpet.
        /// </summary>
        public void DeactivateCarpet()
        {
            carpetRenderer.enabled = true;
            objCarpet.gameObject.SetActive(false);
            MainGameX.Instance.Controller.ActivateCarpet(false);
            MainGameX.Instance.isCarpet = false;
            GameScreenX.objLaddoobooster.SetActive(true);
            GameScreenX.objLifebooster.SetActive(true);
            PaneManagerX.Instance.GameScreen.StopLadooEatingAnimations();
        }
    }
}
