/*
 * Runs a ten-pin rack. Start captures home positions from the scene's pin_1..pin_10 children, and
 * CreateNewFrame clears the rack. After newFrameWait, Update spawns new pins from pinPrefab_high,
 * skins them and places them with a HOTween move or a direct jump. After a throw,
 * StartCountingTime starts a wait of timeCountWaiting seconds; at its end, pins check themselves,
 * standing ones are frozen, and bowlingScript refreshes the result and ends the throw. Pins (home
 * position and standing flag) and PinRefs (spawned instances) share zero-based slots, and PinRefs
 * is filled only once a rack has spawned. prefab_number steps through ten material pairs, one per
 * rack.
 */
using Holoville.HOTween;
using UnityEngine;

public class BowlingSetScript : MonoBehaviour
{
	public BaseBowlingScript bowlingScript;
	public Transform pinPrefab_high;
	public bool continuosDetection = false;
	/// <summary>
	/// Standing-pin count: reset to 10 for each rack and lowered by Reduce.
	/// </summary>
	public int Count = 10;
	public bool fromSky = true ;
	public float moveTime = 2.0f;
	public float newFrameWait = 2.0f;
	public float timeCountWaiting = 6.0f;
	/// <summary>
	/// Null until the first CreatePins.
	/// </summary>
	Transform[] PinRefs = new Transform[10];
	struct pin_struct
	{
		public Vector3 loc;
		public bool isExist;
	}
	/// <summary>
	/// Home position and standing flag per slot.
	/// </summary>
	pin_struct[] Pins = new pin_struct[10];

	Transform pinPrefab;
	public AudioClip ballCreatedSound ;
	/// <summary>
	/// Where each pin is spawned before it moves home.
	/// </summary>
	public Vector3[] StartLocs = new Vector3[10];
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
	/// Current material pair, kept within 0..9 by every increment.
	/// </summary>
	int prefab_number;

	bool isHighGraphic = true;
	/// <summary>
	/// Added to moveTime before the trails switch off.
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

		Locs = new Vector3[10];

		// Must run before CreateNewFrame destroys these placeholder children; a missing child
		// makes this line throw.
		for (int i = 0; i < 10; i++) {
			string prefab_name = "pin_" + (i + 1);
			Pins [i].loc = transform.Find (prefab_name).transform.position;
			
			
			BowlingPinScript script = (BowlingPinScript) transform.GetComponent (typeof(BowlingPinScript));
			if (script) {
				script.SetPinNumber (i);
			}
			Pins [i].isExist = true;
		}

		// Assigned here so the first spawn has a prefab.
		pinPrefab = pinPrefab_high;
		// Spawning is deferred to Update after newFrameWait.
		CreateNewFrame ();
		
		HOTween.Init(true, true, true);
	}

	public void TurnOnTrailer(bool flg)
	{
		// Needs PinRefs filled by a spawned rack.
		for (int i = 0; i < 10; i++) {
			( (TrailRenderer) PinRefs[i].GetComponent(typeof(TrailRenderer)) ).enabled = flg;
		}
	}

	public Vector3 getPinLoc(int pin)
	{
		// One-based: pin 10 maps to slot 9.
		return Pins[pin-1].loc;
	}

	public void GetPinsExist(int[] pins)
	{
		// The caller's array needs ten entries; 1 means standing and 0 fallen.
		for (int i = 0; i < 10; i++) {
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
		// The flag is not read: this rack always uses pinPrefab_high.
		pinPrefab = pinPrefab_high;
	}

	public void CreateNewFrame()
	{
		// Removes the pins by name; destruction completes at the end of the frame, before the
		// delayed spawn.
		for (int i = 0; i < 10; i++) {
			string prefab_name = "pin_" + (i + 1);
			Transform old_pin = transform.Find (prefab_name);
			if (old_pin) {
				Destroy (old_pin.gameObject); 
			}
		}

		isNewFrame = true;
		Count = 10;
		startNewSetTime = Time.time;
	}

	public void GetNextPinMat()
	{
		Manager manager = bowlingScript.GetManager();
		// With no Manager, the current skin is kept.
		if(manager == null) {
			return;
		}

		int[] pinMaterialIds = new int[10];
		manager.GetPinMatIds(pinMaterialIds);

		// Steps forward with wraparound until a flagged id is hit. For example, from 8 with only
		// id 1 flagged, it goes 9, 0, 1. With none flagged, eleven steps leave it one past its
		// start.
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
		// Resets standing pins to home with identity local rotation; fallen pins stay where they
		// lie.
		for (int i = 0; i < 10; i++) {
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
		// true makes standing pins kinematic so they stop moving; false hands them back to
		// physics.
		for (int i = 0; i < 10; i++) {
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
		// Only pins still flagged as standing are asked to check themselves.
		for (int i = 0; i < 10; i++) {
			if(Pins[i].isExist == true) {
				((BowlingPinScript) PinRefs[i].GetComponent (typeof(BowlingPinScript))).CheckPin();
			}
		}
	}

	public void SetNewPinSkin()
	{
		Manager manager = bowlingScript.GetManager();
		int[] pinMaterialIds = new int[10];
		// Picks the lowest flagged id rather than stepping from the current one; with none
		// flagged, the current index is kept.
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
		for (int i = 0; i < 10; i++) {
			if(Pins[i].isExist == true) {
				Transform pin = PinRefs[i];

				// Unity returns a copy of the materials array, so the edited copy is assigned
				// back; slot 0 gets the main material and slots 1 and 2 the collar.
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
		
		// The next rack continues from the following id, wrapping after 9.
		prefab_number++;
		if (prefab_number >= 10) {
			prefab_number = 0;
		}
	}

	void CreatePins()
	{
		// The skin is settled before the loop so all ten pins match.
		GetNextPinMat();

		for (int i = 0; i < 10; i++) {
			string prefab_name = "pin_" + (i + 1);
			// Spawned at StartLocs[i], then named pin_N under this object so the Find-based
			// methods reach it.
			Transform newPin = (Transform)Instantiate (pinPrefab, StartLocs[i], Quaternion.identity);

			newPin.parent = gameObject.transform;
			newPin.name = prefab_name;
			
			((BowlingPinScript) newPin.GetComponent(typeof(BowlingPinScript))).bowlingSet = gameObject.GetComponent(typeof(BowlingSetScript)) as BowlingSetScript;
			((BowlingPinScript) newPin.GetComponent(typeof(BowlingPinScript))).SetPinNumber(i);
			((BowlingPinScript) newPin.GetComponent(typeof(BowlingPinScript))).ResetVars();

			((BowlingPinScript) newPin.GetComponent(typeof(BowlingPinScript))).SetOriginalPos(Pins[i].loc);
			// Continuous detection keeps fast-moving bodies from passing through the pins.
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
		if (isStartCountingTime) {
			// Pins check first, then the standing ones are frozen so the count cannot change
			// before RefreshResult and EndThrow.
			if (Time.time > startCountingTime + timeCountWaiting) {
				isStartCountingTime = false;
				CheckPins ();
				stopStartPhysics (true);
				bowlingScript.RefreshResult ();
				bowlingScript.EndThrow ();
			}
		}

		if (isNewFrame) {
			// For example, CreateNewFrame at 20 s with newFrameWait 2 spawns on the first frame
			// after 22 s.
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
				// Fires once, after the tween time plus the settle time, and disables the trails.
				if (Time.time > start_movePinsToDestTime + moveTime + timeForStableAfterItween) {
					start_movePinsToDest = false;
					TurnOnTrailer(false);
				}
			}
		}
	}

	void MovePinsToDest()
	{
		for (int i = 0; i < 10; i++) {
			// Pins are frozen for the move and stay kinematic until stopStartPhysics(false) is
			// called.
			PinRefs[i].rigidbody.isKinematic = true;

			if (fromSky) {
				// Tweens the transform's position over moveTime seconds; otherwise the pins jump
				// home directly.
				HOTween.To (PinRefs[i].transform, moveTime, "position", Pins [i].loc);
			} else {
				PinRefs[i].transform.position = Pins [i].loc;
			}
		}
		
		manager = bowlingScript.GetManager ();
		// Plays the spawn clip only when sound effects are on and a clip is set.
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
		// Zero-based, unlike getPinLoc; Count drops once per call.
		Pins [pin_number].isExist = false;
		Count--;
	}
}
