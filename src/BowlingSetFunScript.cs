/*
 * Runs a rack of s_max_ball (21) bowling pins. Start records each slot's resting position from the
 * scene's pin_N children, and CreateNewFrame clears the rack. After a delay, new pins are spawned
 * from a prefab, skinned and moved into place. Update runs three timers: the new-frame delay that
 * leads to CreatePins and MovePinsToDest, the move window after which pin trails are switched off,
 * and the post-throw wait started by StartCountingTime, which ends with pins checked, frozen and
 * the result handed to bowlingScript. Pins and PinRefs share zero-based slots, and PinRefs is
 * filled only by CreatePins. prefab_number steps through ten material pairs, one per rack.
 */
using Holoville.HOTween;
using UnityEngine;

public class BowlingSetFunScript : MonoBehaviour
{
	public BaseBowlingScript bowlingScript;
	public Transform pinPrefab_low;
	public Transform pinPrefab_high;
	public bool continuosDetection = false;
	/// <summary>
	/// Starts at s_max_ball; CreateNewFrame resets it and each Reduce call lowers it by one.
	/// </summary>
	public int Count = s_max_ball;
	public bool fromSky = true ;
	public float moveTime = 2.0f;
	public float newFrameWait = 2.0f;
	public float timeCountWaiting = 6.0f;
	/// <summary>
	/// Spawned pin instances by zero-based slot; entries stay null until CreatePins runs, so
	/// TurnOnTrailer, CheckPins and SetNewPinSkin need a rack to exist.
	/// </summary>
	Transform[] PinRefs = new Transform[s_max_ball];
	struct pin_struct
	{
		public Vector3 loc;
		public bool isExist;
	}
	/// <summary>
	/// Per slot: the home position captured in Start, and whether the pin still counts as standing.
	/// </summary>
	pin_struct[] Pins = new pin_struct[s_max_ball];

	/// <summary>
	/// Prefab instantiated by CreatePins; in this class it is assigned only through SetHighGraphic.
	/// </summary>
	Transform pinPrefab;
	public AudioClip ballCreatedSound ;
	/// <summary>
	/// Spawn position per slot; pins start here and are then moved to Pins[i].loc.
	/// </summary>
	public Vector3[] StartLocs = new Vector3[s_max_ball];
	public Vector3 leftLoc;
	public Vector3 rightLoc;

	float startCountingTime;
	bool isStartCountingTime;

	bool isNewFrame;
	float startTime;
	float startNewSetTime;

	bool firstBallReport;
	bool isSetStableTime;

	Vector3[] Locs;

	public int max_color = 2;

	public Material main_1;
	public Material collar1_1;

	public Material main_2;
	public Material collar1_2;

	public Material main_3;
	public Material collar1_3;

	public Material main_4;
	public Material collar1_4;

	public Material main_5;
	public Material collar1_5;

	public Material main_6;
	public Material collar1_6;

	public Material main_7;
	public Material collar1_7;

	public Material main_8;
	public Material collar1_8;

	public Material main_9;
	public Material collar1_9;

	public Material main_10;
	public Material collar1_10;

	float startStableTime;
	/// <summary>
	/// Index 0..9 of the main/collar material pair for the next rack; every increment wraps back to
	/// 0 at 10.
	/// </summary>
	int prefab_number;
	/// <summary>
	/// Static, so it is set before the instance field initializers above that size their arrays
	/// with it.
	/// </summary>
	static int s_max_ball = 21;

	bool isHighGraphic = true;
	/// <summary>
	/// Extra seconds added to moveTime before Update turns the pin trails off.
	/// </summary>
	public float timeForStableAfterItween =  1f;
	private bool start_movePinsToDest;
	private float start_movePinsToDestTime;

	bool isStartup = true;
	Manager manager;

	// Use this for initialization
	void Start()
	{
		startTime = Time.time;

		Locs = new Vector3[s_max_ball];

		// Home positions come from the scene's placeholder children pin_1..pin_N, so this loop
		// must run before CreateNewFrame destroys them; a missing child makes Find return null and
		// this line throw.
		for (int i = 0; i < s_max_ball; i++) {
			string prefab_name = "pin_" + (i + 1);
			Pins [i].loc = transform.Find (prefab_name).transform.position;
			
			
			BowlingPinScript script = (BowlingPinScript) transform.GetComponent (typeof(BowlingPinScript));
			if (script) {
				script.SetPinNumber (i);
			}
			Pins [i].isExist = true;
		}

		// Only schedules the spawn; the pins appear in Update after newFrameWait, by which time
		// HOTween has been initialised below.
		CreateNewFrame ();
		
		HOTween.Init(true, true, true);
	}

	public void TurnOnTrailer(bool flg)
	{
		for (int i = 0; i < s_max_ball; i++) {
			( (TrailRenderer) PinRefs[i].GetComponent(typeof(TrailRenderer)) ).enabled = flg;
		}
	}

	public Vector3 getPinLoc(int pin)
	{
		// pin is one-based, so getPinLoc(1) returns slot 0's home position.
		return Pins[pin-1].loc;
	}

	public void GetPinsExist(int[] pins)
	{
		// Writes 1 for a standing slot and 0 for a fallen one; the caller's array needs at least
		// s_max_ball entries.
		for (int i = 0; i < s_max_ball; i++) {
			if(Pins[i].isExist) {
				pins[i] = 1;
			}
			else {
				pins[i] = 0;
			}
		}
	}

	public void SetHighGraphic(bool flag)
	{
		isHighGraphic = flag;
		if (isHighGraphic) {
			pinPrefab = pinPrefab_high;
		}
		else {
			pinPrefab = pinPrefab_low;
		}
	}

	public void CreateNewFrame()
	{
		// Finds the current pins by name and destroys them; Unity removes them at the end of the
		// frame, well before the delayed spawn.
		for (int i = 0; i < s_max_ball; i++) {
			string prefab_name = "pin_" + (i + 1);
			Transform old_pin = transform.Find (prefab_name);
			if (old_pin) {
				Destroy (old_pin.gameObject); 
			}
		}

		isNewFrame = true;
		Count = s_max_ball;
		startNewSetTime = Time.time;
	}

	public void GetNextPinMat()
	{
		// Without a Manager, the current prefab_number is kept.
		Manager manager = bowlingScript.GetManager();
		if(manager == null) {
			return;
		}

		int[] pinMaterialIds = new int[10];
		manager.GetPinMatIds(pinMaterialIds);

		// Steps prefab_number forward, wrapping after 9, until it reaches an id flagged 1. For
		// example, from 3 with only id 5 flagged, it stops at 5. With no id flagged, the eleven
		// steps leave it one past where it started.
		for(int i=0; i<11; i++) {
			if(pinMaterialIds[prefab_number] == 1) {
				break;
			}
			
			prefab_number++;
			if (prefab_number >= 10) {
				prefab_number = 0;
			}
		}
	}

	public void StablisePins()
	{
		// Snaps each standing pin back to its home position with identity local rotation; fallen
		// slots are left where they lie.
		for (int i = 0; i < s_max_ball; i++) {
			if(Pins[i].isExist == true) {
				string prefab_name = "pin_" + (i + 1);
				Transform pin = transform.Find (prefab_name);
				
				if (pin) {
					pin.transform.position = Pins [i].loc;
					pin.transform.localRotation = Quaternion.identity;
				}
			}
		}
	}

	public void stopStartPhysics(bool isStop)
	{
		// A kinematic rigidbody is not moved by physics, so true freezes the standing pins and
		// false returns them to the simulation.
		for (int i = 0; i < s_max_ball; i++) {
			if(Pins[i].isExist == true) {
				string prefab_name = "pin_" + (i + 1);
				Transform pin = transform.Find (prefab_name);
				
				if (pin) {
					if(isStop) {
						pin.transform.rigidbody.isKinematic = true;
					}
					else {
						pin.transform.rigidbody.isKinematic = false;
					}
				}
			}
		}
	}

	public void CheckPins()
	{
		// Only slots still flagged as standing are asked to check themselves.
		for (int i = 0; i < s_max_ball; i++) {
			if(Pins[i].isExist == true) {
				((BowlingPinScript_fun) PinRefs[i].GetComponent (typeof(BowlingPinScript_fun))).CheckPin();
			}
		}
	}

	public void SetNewPinSkin()
	{
		Manager manager = bowlingScript.GetManager();
		int[] pinMaterialIds = new int[10];
		// Unlike GetNextPinMat, this takes the lowest flagged id rather than the next one after
		// the current index; with none flagged, the current index is kept.
		int foundIdx = -1;
		manager.GetPinMatIds(pinMaterialIds);
		for (int i = 0; i < pinMaterialIds.Length; i++) {
			if (pinMaterialIds[i] == 1) {
				foundIdx = i;
				break;
			}
		}
		if (foundIdx != -1) {
			prefab_number = foundIdx;
		}
		for (int i = 0; i < s_max_ball; i++) {
			if(Pins[i].isExist == true) {
				Transform pin = PinRefs[i];

				// Unity's materials getter returns a copy, so the edited array is assigned back
				// below; slot 0 gets the main material and slots 1 and 2 the collar.
				Material[] mArray = pin.renderer.materials;
				if (prefab_number == 0) {
					mArray [0] = main_1;
					mArray [1] = collar1_1;
					mArray [2] = collar1_1;
				} else if (prefab_number == 1) {
					mArray [0] = main_2;
					mArray [1] = collar1_2;
					mArray [2] = collar1_2;
				} else if (prefab_number == 2) {
					mArray [0] = main_3;
					mArray [1] = collar1_3;
					mArray [2] = collar1_3;
				} else if (prefab_number == 3) {
					mArray [0] = main_4;
					mArray [1] = collar1_4;
					mArray [2] = collar1_4;
				} else if (prefab_number == 4) {
					mArray [0] = main_5;
					mArray [1] = collar1_5;
					mArray [2] = collar1_5;
				} else if (prefab_number == 5) {
					mArray [0] = main_6;
					mArray [1] = collar1_6;
					mArray [2] = collar1_6;
				} else if (prefab_number == 6) {
					mArray [0] = main_7;
					mArray [1] = collar1_7;
					mArray [2] = collar1_7;
				} else if (prefab_number == 7) {
					mArray [0] = main_8;
					mArray [1] = collar1_8;
					mArray [2] = collar1_8;
				} else if (prefab_number == 8) {
					mArray [0] = main_9;
					mArray [1] = collar1_9;
					mArray [2] = collar1_9;
				} else if (prefab_number == 9) {
					mArray [0] = main_10;
					mArray [1] = collar1_10;
					mArray [2] = collar1_10;
				}
				
				pin.renderer.materials = mArray;
			}
		}
		
		// Advanced so the following rack starts from the next id.
		prefab_number++;
		if (prefab_number >= 10) {
			prefab_number = 0;
		}
	}

	void CreatePins()
	{
		// The skin is chosen before the loop so every pin in this rack shares it.
		GetNextPinMat();

		for (int i = 0; i < s_max_ball; i++) {
			string prefab_name = "pin_" + (i + 1);
			// Each pin spawns at its StartLocs slot and is named pin_N under this object, so
			// Find-based methods such as StablisePins can reach it.
			Transform newPin = (Transform)Instantiate (pinPrefab, StartLocs[i], Quaternion.identity);

			newPin.parent = gameObject.transform;
			newPin.name = prefab_name;
			
			((BowlingPinScript_fun) newPin.GetComponent(typeof(BowlingPinScript_fun))).bowlingSet = gameObject.GetComponent(typeof(BowlingSetFunScript)) as BowlingSetFunScript;
			((BowlingPinScript_fun) newPin.GetComponent(typeof(BowlingPinScript_fun))).SetPinNumber(i);
			((BowlingPinScript_fun) newPin.GetComponent(typeof(BowlingPinScript_fun))).ResetVars();

			((BowlingPinScript_fun) newPin.GetComponent(typeof(BowlingPinScript_fun))).SetOriginalPos(Pins[i].loc);
			// Continuous collision detection keeps fast bodies from passing through the pins
			// between physics steps.
			if (continuosDetection == true) {
				newPin.rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
			}

			Pins [i].isExist = true;
			PinRefs[i] = newPin;

			Material[] mArray = newPin.renderer.materials;
			if(prefab_number == 0) {
				mArray[0] = main_1;
				mArray[1] = collar1_1;
				mArray[2] = collar1_1;
			}
			else if(prefab_number == 1) {
				mArray[0] = main_2;
				mArray[1] = collar1_2;
				mArray[2] = collar1_2;
			}
			else if(prefab_number == 2) {
				mArray[0] = main_3;
				mArray[1] = collar1_3;
				mArray[2] = collar1_3;
			}
			else if(prefab_number == 3) {
				mArray[0] = main_4;
				mArray[1] = collar1_4;
				mArray[2] = collar1_4;
			}
			else if(prefab_number == 4) {
				mArray[0] = main_5;
				mArray[1] = collar1_5;
				mArray[2] = collar1_5;
			}
			else if(prefab_number == 5) {
				mArray[0] = main_6;
				mArray[1] = collar1_6;
				mArray[2] = collar1_6;
			}
			else if(prefab_number == 6) {
				mArray[0] = main_7;
				mArray[1] = collar1_7;
				mArray[2] = collar1_7;
			}
			else if(prefab_number == 7) {
				mArray[0] = main_8;
				mArray[1] = collar1_8;
				mArray[2] = collar1_8;
			}
			else if(prefab_number == 8) {
				mArray[0] = main_9;
				mArray[1] = collar1_9;
				mArray[2] = collar1_9;
			}
			else if(prefab_number == 9) {
				mArray[0] = main_10;
				mArray[1] = collar1_10;
				mArray[2] = collar1_10;
			}
			
			newPin.renderer.materials = mArray;
		}

		Count = 10;

		startStableTime = Time.time;
		isSetStableTime = true;
		
		prefab_number++;
		if (prefab_number >= 10) {
			prefab_number = 0;
		}
	}

	public void StartCountingTime()
	{
		// Update ends this wait after timeCountWaiting seconds.
		isStartCountingTime = true;
		startCountingTime = Time.time;
	}

	// Update is called once per frame
	void Update()
	{
		// Pins check first, then the standing ones are frozen so nothing changes before
		// RefreshResult and EndThrow. For example, a start at 10 s with timeCountWaiting 6 fires
		// on the first frame after 16 s.
		if (isStartCountingTime) {
			if (Time.time > startCountingTime + timeCountWaiting) {
				isStartCountingTime = false;
				CheckPins ();
				stopStartPhysics (true);
				bowlingScript.RefreshResult ();
				bowlingScript.EndThrow ();
			}
		}

		// CreateNewFrame arms this flag; the spawn waits newFrameWait seconds so the destroyed
		// rack is already gone.
		if (isNewFrame) {
			if ( Time.time > startNewSetTime + newFrameWait) {
				isNewFrame = false;
				CreatePins ();
				MovePinsToDest ();
				start_movePinsToDest = true;
				start_movePinsToDestTime = Time.time;
			}
		}

		if (!isNewFrame) {
			if(start_movePinsToDest) {
				// With moveTime 2 and timeForStableAfterItween 1, the trails go off on the first
				// frame more than 3 s after the spawn.
				if (Time.time > start_movePinsToDestTime + moveTime + timeForStableAfterItween) {
					start_movePinsToDest = false;
					TurnOnTrailer(false);
				}
			}
		}
	}

	void MovePinsToDest()
	{
		for (int i = 0; i < s_max_ball; i++) {
			// Pins are frozen so gravity and collisions do not fight the tween; they stay
			// kinematic until stopStartPhysics(false) is called.
			PinRefs[i].rigidbody.isKinematic = true;

			if (fromSky) {
				// HOTween animates the transform's position to the home spot over moveTime
				// seconds; otherwise the pins jump there at once.
				HOTween.To (PinRefs[i].transform, moveTime, "position", Pins [i].loc);
			} else {
				PinRefs[i].transform.position = Pins [i].loc;
			}
		}
		
		manager = bowlingScript.GetManager ();
		// The spawn sound plays only when the manager reports sound effects on and a clip is
		// assigned.
		if (manager.SoundFxOn ()) {
			if (ballCreatedSound) {
				audio.PlayOneShot (ballCreatedSound);
			}
		}
	}

	void onCompleteMove()
	{
		Debug.Log("onCompleteMove");
	}

	public void Reduce(int pin_number)
	{
		// pin_number is zero-based here, unlike getPinLoc; each call lowers Count by one, so a
		// repeated call for the same pin counts it twice.
		Pins [pin_number].isExist = false;
		Count--;
	}
}
