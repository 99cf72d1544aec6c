/*
 * Drives a vehicle scene. It turns arrow-button, accelerometer or on-screen wheel input, together
 * with a fuel counter and an engine state, into a steering value and a signed speed, and passes
 * them to car.Move on each physics step. StartGame shows the game screen and calls setCar, which
 * activates the car, restores the saved control mode from PlayerPrefs and spawns targets and oil
 * pickups under the game screen. Reset destroys everything spawned, hides the car and clears the
 * engine state. The engine starts through a two-second coroutine guarded by startEngineCor, so
 * only one start is pending at a time. The static instance lets ScreenController reach Reset.
 */
using System.Collections;
using System.Collections.Generic;
using ValreVik;
using Brasavik.Game.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainController : MonoBehaviour
{
    public CarController car;
    /// <summary>
    /// Assigned in Awake, so GetInstance returns null until this component has woken.
    /// </summary>
    public static MainController instance;

    public bool needLightTruck = false;

    public GameObject iconSteer;
    public GameObject iconWheel;
    public Image buttonWhellType;

    public bool reverse = false;
    /// <summary>
    /// Held-button flags set by the Down/Up handlers and read only in FixedUpdate.
    /// </summary>
    private bool brake = false, gas = false, left = false, right = false;
    public Sprite wheelOnSprite, wheelOffSprite, accOnSprite, accOffSprite, arrowOnSprite, arrowOffSprite;
    /// <summary>
    /// Awake replaces this initial counter with the saved counter for the current cabine number.
    /// </summary>
    public OilCounter OIL = new OilCounter();
    /// <summary>
    /// Base rate per second for speed and steering changes: at 0.3, holding gas takes about 3.3 s
    /// to raise speed from 0 to 1, braking changes it five times faster and coasting 1.5 times
    /// faster.
    /// </summary>
    private float speedConst = .3f;
    public float areaConst = 20;
    public int positionLimit = 1000;
    public int positionMinLimit = 200;
    public ScanTarget targeting;
    public Image filledImage;
    public GameObject terrainGen;
    /// <summary>
    /// Random.Range with int bounds excludes the upper one, so each read returns 5, 6 or 7.
    /// </summary>
    public int startTargetCount { get => Random.Range(5, 8); }

    [HideInInspector]
    public int countTargets;

    public List<GameObject> objects = new List<GameObject>();
    public List<GameObject> targetObjects = new List<GameObject>();
    private List<GameObject> allBlocks = new List<GameObject>();
    private List<GameObject> allTargets = new List<GameObject>();
    private List<GameObject> allOIL = new List<GameObject>();
    private truckSound MainSound;

    Enums.DriveType driveType = Enums.DriveType.Arrows;
    /// <summary>
    /// The controller's own object carries the follow Camera that ChangeCam and setCar toggle.
    /// </summary>
    private GameObject mainCam { get => gameObject; }

    private GameObject engine;

    int choose
    {
        get
        {
            return GlobalStats.cabineNumber;
        }
    }

    /// <summary>
    /// startEngineCor is true while startEngine waits; engineOn becomes true only when that wait
    /// ends.
    /// </summary>
    bool startEngineCor = false, engineOn = false;

    /// <summary>
    /// Gas and coasting clamp this to [0, 1] going forward and to [-1, 0] in reverse; braking is
    /// not clamped and is set to zero only once the car's CurrentSpeed reaches or passes zero.
    /// </summary>
    private float speed = 0;

    public bool isBuilding = false;

    public int lastIndexSkidmarks = -1; //переменная для заноса, чтобы она не повторялась

    private float direction;

    public CameraFolowTarger cameraFollow;

    public GameObject cameraIn;

    public static MainController GetInstance()
    {
        return instance;
    }

    public void UpdateOilInidication()
    {
        // Fraction of the gauge to fill, e.g. 30 left of a 60 maximum gives 0.5.
        filledImage.fillAmount = OIL.GetOilValue / OIL.maxOil;
    }

    private void Awake()
    {
        instance = this;

        car = FindObjectOfType<CarController>();

        // Needs ObjectSaver.Instance to exist already; the counter comes from a list indexed by
        // the cabine number and is initialized before use.
        OIL = ObjectSaver.Instance.oilListAtNumericOnTracktors[GlobalStats.cabineNumber];
        OIL.Initialize();

        // The car stays hidden until setCar activates it when play begins.
        if (car != null)
            car.gameObject.SetActive(false);

        MainSound = ObjectSaver.Instance.truckSNDList[choose];       
    }

    void Start()
    {
        // GetInt returns 0 when "alltarget" was never saved; setCar shows this count.
        countTargets = PlayerPrefs.GetInt("alltarget");
    }

    public void setCar()
    {
        MainSound.StartIDLESound(this);
        car.gameObject.SetActive(true);

        rotateArrows();

        engineOn = false;

        reverse = false;

        // GetInt also returns 0 for a missing key, so a first session is stored as 3 and starts on
        // arrow controls.
        if (PlayerPrefs.GetInt("drivetype") == 0)
        {
            PlayerPrefs.SetInt("drivetype", 3);
        }

        // ChangeType sets the same driveType again and also swaps icons and button sprites; any
        // value other than 1 to 3 leaves the previous mode in place.
        switch (PlayerPrefs.GetInt("drivetype"))
        {
            case 1:
                driveType = Enums.DriveType.Wheel;
                ChangeType(1);
                break;

            case 2:
                driveType = Enums.DriveType.Acc;
                ChangeType(2);
                break;

            case 3:
                driveType = Enums.DriveType.Arrows;
                ChangeType(3);
                break;
        }

        PoolObj.inst.StartPool();

        // Begins on the outside follow camera with the same slow follow speeds that ChangeCam
        // restores when leaving the interior view.
        GetComponent<Camera>().enabled = true;
        cameraIn.GetComponent<Camera>().enabled = false;
        cameraFollow.turnSpeed = 1f;
        cameraFollow.moveSpeed = 50;

        targeting.ActualCount.text = countTargets.ToString();

        // Targets and oil pickups are parented under the game screen, so Reset can find and
        // destroy them through allTargets and allOIL.
        for (int i = 0; i < startTargetCount; i++)
        {
            addTarget();
        }

        for (int i = 0; i < startTargetCount; i++)
        {
            addTargetOIL();
        }

        if (needLightTruck)
        {
            car.LightTruck.SetActive(true);
        }
        else
        {
            car.LightTruck.SetActive(false);
        }
    }

    public void StopDown()
    {
        brake = true;
    }

    public void StopUp()
    {
        brake = false;
    }

    /// <summary>
    /// After the delay the engine counts as running, the guard is cleared so a new start can be
    /// requested, and the car's audio is unmuted.
    /// </summary>
    private IEnumerator startEngine(float time)
    {
        yield return new WaitForSeconds(time);

        engineOn = true;
 
        startEngineCor = false;

        car.GetComponent<AudioSource>().mute = false;
    }

    /// <summary>
    /// A running engine stops at once; a stopped one starts only with fuel left, and presses are
    /// ignored while a start is already pending.
    /// </summary>
    public void CheckEnngine()
    {
        SoundController.Instance.Play("click");
        if (engineOn)
        {
            car.GetComponent<AudioSource>().mute = true;
            MainSound.PlayGas(false);
            engineOn = false;
        }
        else if(!startEngineCor)
        {
            if (OIL.GetOilValue <= 0)
                return;

            startEngineCor = true;
            MainSound.PlayGas(true);
            StartCoroutine(startEngine(2f));
        }
    }

    /// <summary>
    /// After a flip, the next gas or coasting step clamps speed to the new direction's range, e.g.
    /// speed 0.5 becomes 0 as soon as reverse is on.
    /// </summary>
    public void CheckLever()
    {
        if (reverse)
        {
            reverse = false;
        }
        else
        {
            reverse = true;
        }
    }

    /// <summary>
    /// Each gas button chooses its own direction, so pressing one also sets forward or reverse.
    /// </summary>
    public void GasDown(bool isReverse = false)
    {
        gas = true;
        reverse = isReverse;
    }

    public void GasUp()
    {
        gas = false;
    }

    public void LeftDown()
    {
        left = true;
    }

    public void LeftUp()
    {
        left = false;
    }

    public void RightDown()
    {
        right = true;
    }

    public void RightUp()
    {
        right = false;
    }
    public void addTarget()
    {
        GameObject obj = GenerateRessources.Instance.Generate(ObjectSaver.Instance.GetActualTargetPrefab());

        obj.transform.parent = GetComponent<ScreenController>().gameScreen.transform;

        // The suffix is the list count before adding, giving target_0, target_1 and so on.
        obj.name = "target_" + allTargets.Count;

        allTargets.Add(obj);
    }

    public void addTargetOIL()
    {
        GameObject oil = GenerateRessources.Instance.GenerateOIL(ObjectSaver.Instance.OILPrefab);

        oil.transform.parent = GetComponent<ScreenController>().gameScreen.transform;

        oil.name = "OIL_" + allOIL.Count;

        allOIL.Add(oil);
    }

    private void addObjects()
    {
        // The spawn point is one unit ahead of the camera, shifted by up to ±1000 on x and z.
        Vector3 position = mainCam.transform.position;

        int randomX = Random.Range(-1000, 1000);
        int randomZ = Random.Range(-1000, 1000);

        position += mainCam.transform.forward;
        position.x += randomX;
        position.z += randomZ;

        // Once isBuilding is set, prefabs 0 and 1 are excluded, so each of them is placed at most
        // once before Reset clears the flag.
        int ind = Random.Range(isBuilding ? 2 : 0, objects.Count);

        if (ind == 1 || ind == 0) isBuilding = true;

        // Keeps ind inside the list when the range returns its lower bound, e.g. Range(2, 2)
        // yields 2 for a two-element list, which is lowered to 1.
        if (ind >= objects.Count)
            ind = objects.Count - 1;

        GameObject obj = Instantiate(objects[ind], position, objects[ind].transform.rotation);

        obj.transform.parent = GetComponent<ScreenController>().gameScreen.transform;

        // Prefabs past index 1 are scaled up 15 times, while 0 and 1 keep their prefab scale.
        if (ind > 1)
            obj.transform.localScale = new Vector3(15f, 15f, 15f);

        obj.name = "object_" + objects[ind].name + "_" + allBlocks.Count;

        allBlocks.Add(obj);
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Back resets the scene and returns to the start screen.
            Back();
        }
        checkTarget();

    }

    /// <summary>
    /// Each step runs in a fixed order: engine and fuel state first, then speed, then the fuel
    /// gauge, then steering, then car.Move.
    /// </summary>
    void FixedUpdate()
    {
        //керосинка
        if (!engineOn || OIL.oil <= 0)
        {
            // With fuel left and no start pending, a stopped engine begins its two-second start on
            // the next step, and gas is released meanwhile.
            if(!engineOn && OIL.GetOilValue > 0 && !startEngineCor)
            {
                startEngineCor = true;
                MainSound.PlayGas(true);
                StartCoroutine(startEngine(2f));
                gas = false;
            }

            if (!startEngineCor)
            {
                if (car.GetComponent<AudioSource>())
                {
                    car.GetComponent<AudioSource>().mute = true;
                }
            }
        }
        else
        {
            if (car.GetComponent<AudioSource>())
            {
                car.GetComponent<AudioSource>().mute = false;
            }
        }

        // Running dry stops the engine and releases gas, so speed only coasts toward zero
        // afterwards.
        if (engineOn && OIL.GetOilValue <= 0)
        {
            car.GetComponent<AudioSource>().mute = true;
            MainSound.PlayGas(false);
            engineOn = false;
            gas = false;
        }

        if (!reverse)
        {
            if (gas && OIL.oil > 0)
            {
                OIL.RemoveOil();

                // With a 0.02 s fixed step, gas adds 0.006 per step, braking subtracts 0.03 and
                // coasting subtracts 0.009.
                speed += (Time.deltaTime * speedConst);

                speed = Mathf.Clamp01(speed);
            }
            else if (brake && OIL.oil > 0)
            {
                speed -= (Time.deltaTime * speedConst) * 5;

                // Braking stops at zero once the car itself has stopped, so it does not push the
                // car backwards.
                if (car.CurrentSpeed <= 0)
                {
                    speed = 0;
                }
            }
            else
            {
                speed -= (Time.deltaTime * speedConst) * 1.5f;

                speed = Mathf.Clamp01(speed);
            }
        }
        else
        {
            if (gas && OIL.oil > 0)
            {
                OIL.RemoveOil();

                speed -= (Time.deltaTime * speedConst);

                speed = Mathf.Clamp(speed, -1f, 0f);
            }
            else if (brake && OIL.oil > 0)
            {
                speed += (Time.deltaTime * speedConst) * 5;

                // Mirrors forward braking: speed is zeroed once the car's CurrentSpeed is no
                // longer negative.
                if (car.CurrentSpeed >= 0)
                {
                    speed = 0;
                }
            }
            else
            {
                speed += (Time.deltaTime * speedConst) * 1.5f;

                speed = Mathf.Clamp(speed, -1f, 0f);
            }
        }
      
        UpdateOilInidication();

        switch (driveType)
        {
            case Enums.DriveType.Acc:
                // Doubled tilt is used directly, e.g. 0.25 gives 0.5, and is not clamped here.
                direction = Input.acceleration.x * 2;
                break;

            case Enums.DriveType.Arrows:
                if (left)
                {
                    // Arrows steer at 1.2 per second, so full lock from centre takes about 0.83 s.
                    direction -= (Time.deltaTime * speedConst) * 4;

                    direction = Mathf.Clamp(direction, -1, 0);
                }
                else if (right)
                {

                    direction += (Time.deltaTime * speedConst) * 4;
                    direction = Mathf.Clamp01(direction);
                }
                else
                {
                    // Clamping on the side being left stops the return exactly at zero, e.g. 0.01
                    // minus 0.024 clamps to 0 instead of crossing over.
                    if (direction > 0)
                    {
                        direction -= (Time.deltaTime * speedConst) * 4;
                        direction = Mathf.Clamp01(direction);
                    }
                    else
                    {
                        direction += (Time.deltaTime * speedConst) * 4;
                        direction = Mathf.Clamp(direction, -1, 0);
                    }

                }
                break;

            case Enums.DriveType.Wheel:
                // The on-screen wheel supplies an already normalized rotation.
                direction = iconWheel.GetComponent<Wheel>().GetRotationNorm();
                break;
        }

        car.Move(direction, speed);
    }

    void rotateArrows()
    {

    }

    public void beepButton()
    {
        MainSound.PlayHorn();
    }

    public void ChangeCam()
    {
        SoundController.Instance.Play("click");
        // The interior view hides the car body and uses fast follow speeds; leaving it restores
        // velocity following and the slow speeds.
        if (!cameraIn.GetComponent<Camera>().enabled)
        {
            GetComponent<Camera>().enabled = false;
            cameraFollow.followVelocity = false;
            cameraFollow.turnSpeed = 100f;
            cameraFollow.moveSpeed = 100f;
            cameraIn.GetComponent<Camera>().enabled = true;
            car.actualBody.SetActive(false);
        }
        else
        {
            GetComponent<Camera>().enabled = true;
            cameraFollow.followVelocity = true;
            cameraIn.GetComponent<Camera>().enabled = false;
            cameraFollow.turnSpeed = 1;
            cameraFollow.moveSpeed = 50;
            car.actualBody.SetActive(true);
        }
    }

    public void AddType()
    {
        SoundController.Instance.Play("click");
        // A missing key reads as 1, so the first press selects mode 2; the sequence cycles 1, 2,
        // 3, 1.
        int a = PlayerPrefs.GetInt("drivetype", 1);
        a = a + 1;
        if (a > 3)
        {
            a = 1;
        }
        ChangeType(a);
    }
    public void ChangeType(int i)
    {
        // Both icons are hidden first, so accelerometer mode 2 shows neither.
        iconWheel.SetActive(false);
        iconSteer.SetActive(false);

        PlayerPrefs.SetInt("drivetype", i);

        switch (i)
        {
            case 1:
                iconWheel.SetActive(true);
                buttonWhellType.sprite = wheelOnSprite;
                // SpriteState is a struct, so the copy is changed and assigned back to the Button
                // for the pressed sprite to take effect.
                SpriteState spriteState = buttonWhellType.GetComponent<Button>().spriteState;
                spriteState.pressedSprite = wheelOffSprite;
                buttonWhellType.GetComponent<Button>().spriteState = spriteState;
                driveType = Enums.DriveType.Wheel;
                PlayerPrefs.SetInt("drivetype", i);
                break;
            case 2:
                buttonWhellType.sprite = accOnSprite;
                SpriteState spriteState1 = buttonWhellType.GetComponent<Button>().spriteState;
                spriteState1.pressedSprite = accOffSprite;
                buttonWhellType.GetComponent<Button>().spriteState = spriteState1;
                driveType = Enums.DriveType.Acc;
                PlayerPrefs.SetInt("drivetype", i);
                break;
            case 3:
                iconSteer.SetActive(true);
                buttonWhellType.sprite = arrowOnSprite;
                SpriteState spriteState2 = buttonWhellType.GetComponent<Button>().spriteState;
                spriteState2.pressedSprite = arrowOffSprite;
                buttonWhellType.GetComponent<Button>().spriteState = spriteState2;
                driveType = Enums.DriveType.Arrows;
                PlayerPrefs.SetInt("drivetype", i);
                break;
        }
    }

    private void checkTarget()
    {
        //стрелка к цели
        if (allTargets.Count > 0)
        {
            for (int i = 0; i < allTargets.Count; i++)
            {
                if (allTargets[i] != null)
                {
                    float disToPlayer = (mainCam.transform.position - allTargets[i].transform.position).magnitude;

                    // Bearing in degrees from the target to the camera, e.g. a target directly on
                    // +x of the camera gives atan2(0, negative x) = 180.
                    float deg = Mathf.Atan2(mainCam.transform.position.z - allTargets[i].transform.position.z, mainCam.transform.position.x - allTargets[i].transform.position.x)
                        * 180 / Mathf.PI;

                    //360-90==270
                    deg = -(270 - (mainCam.transform.rotation.eulerAngles.y + deg));
                    // Example: yaw 0 and bearing 180 give -(270 - 180) = -90; C# remainder keeps
                    // the sign of the left operand.
                    deg = deg % 360;
                }
            }
        }
    }

    public void StartGame()
    {
        // The screen is switched before setCar, which starts the car and spawns the targets.
        GetComponent<ScreenController>().showScreen(Enums.ScreenState.GameScreen);
        setCar();
    }

    void OnDisable()
    {
        // Stops the idle sound that setCar started.
        MainSound.StopIDLESound();
    }

    public void Back()
    {
        GetComponent<ScreenController>().Back();
     }
    public void Reset()
    {
        SoundController.Instance.Stopall();
        SoundController.Instance.Play("click");
        // Destroyed spawned objects leave null entries, and these are skipped before each list is
        // cleared.
        PoolObj.inst.Destroy();

        if (allBlocks.Count > 0)
        {
            for (int i = 0; i < allBlocks.Count; i++)
            {
                if (allBlocks[i] != null)
                {
                    Destroy(allBlocks[i]);
                }
            }
        }

        isBuilding = false;
        allBlocks.Clear();

        if (allTargets.Count > 0)
        {
            for (int i = 0; i < allTargets.Count; i++)
            {
                if (allTargets[i] != null)
                {
                    Destroy(allTargets[i]);
                }
            }
        }

        PoolObj.inst.Destroy();

        allTargets.Clear();

        for (int i = 0; i < allOIL.Count; i++)
        {
            if (allOIL[i] != null)
            {
                Destroy(allOIL[i]);
            }
        }

        allOIL.Clear();

        direction = 0;
        speed = 0;

        // The position reset runs only while the car is active, before it is hidden again.
        if (car.gameObject.activeSelf)
        {
            car.GetComponent<ResetPosition>().Reset();
        }

        car.gameObject.SetActive(false);

        engineOn = false;
        startEngineCor = false;
        // Stopping coroutines cancels a pending startEngine, which would otherwise turn the engine
        // on after the reset.
        StopAllCoroutines();
    }
}
