/*
 * Builds each level's objects in code, with parts parented in the chains the scripts walk and
 * fields set before the first frame, and steps the engine's frame loop. Adding a behaviour runs
 * its Awake at once, so building a level sets GameManager.Instance and Fader.Instance, while Start
 * waits for the next Frames call. Each builder returns only the pieces a caller drives or passes
 * to OnTriggerEnter.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds in code what each level's scene would hold, with the fields set as the
/// inspector would, and runs frames through the engine stand-in's loop.
/// </summary>
public static class Levels
{
    /// <summary>
    /// Each frame adds deltaTime to Time, so with the default 0.5 s Frames(8) moves the clock 4 s;
    /// a coroutine waiting on WaitForSeconds resumes in the first later frame whose Time reaches
    /// its due time.
    /// </summary>
    public static void Frames(int count, float deltaTime = 0.5f)
    {
        for(int i = 0; i < count; i++)
        {
            Engine.Frame(deltaTime);
        }
    }

    /// <summary>Reads a 0..360 angle as the scripts do, so 350 becomes -10.</summary>
    public static float Signed(float angle) => angle > 180 ? angle - 360 : angle;

    /// <summary>
    /// The parent is set on the Transform alone, which is what GetComponentInParent walks; an
    /// inactive object only has activeSelf cleared, and its behaviours still get Update.
    /// </summary>
    static GameObject Part(string name, Transform parent = null, bool active = true, string tag = null)
    {
        GameObject part = new GameObject(name) { tag = tag };
        part.transform.parent = parent;
        part.SetActive(active);
        return part;
    }

    /// <summary>
    /// Each slider sits on its own object and starts at 0.5, the hold value in the tests: joints
    /// stay put there, 1 drives toward the max and 0 toward the min.
    /// </summary>
    static Slider Slider(string name)
    {
        Slider slider = Part(name).AddComponent<Slider>();
        slider.value = 0.5f;
        return slider;
    }

    /// <summary>
    /// Objectives starts at 1, so one decrement lets LevelCheck call the level won. Callers may
    /// drop the result, since Awake has already made it GameManager.Instance.
    /// </summary>
    static GameManager Manager()
    {
        GameManager manager = Part("GameManager").AddComponent<GameManager>();
        manager.Objectives = 1;
        manager.LevelComplete_Panel = Part("LevelComplete_Panel", active: false);
        manager.LevelFailed_Panel = Part("LevelFailed_Panel", active: false);
        return manager;
    }

    public static (ExcavatorControls excavator, ExcavatorCollision bucket, Collider cement) ExcavatorLevel()
    {
        Manager();
        ExcavatorControls excavator = Part("Excavator").AddComponent<ExcavatorControls>();
        excavator.Body_T = Part("Body", excavator.transform).transform;
        excavator.Arm_T = Part("Arm", excavator.Body_T).transform;
        excavator.Elbow_T = Part("Elbow", excavator.Arm_T).transform;
        excavator.Hand_T = Part("Hand", excavator.Elbow_T).transform;
        excavator.minBody = -60;
        excavator.maxBody = 60;
        excavator.minArm = -30;
        excavator.maxArm = 40;
        excavator.minElbow = -40;
        excavator.maxElbow = 30;
        excavator.minHand = -50;
        excavator.maxHand = 50;
        // The tests expect one frame at full slider to turn a joint by its speed, so the arm
        // reaches maxArm 40 after 20 frames.
        excavator.Body_Speed = 3;
        excavator.Arm_Speed = 2;
        excavator.ElbowSpeed = 2.5f;
        excavator.Hand_Speed = 5;
        // Starts hidden; the tests expect it shown once the first frames have run.
        excavator.Excavator_Controls = Part("Excavator_Controls", active: false);
        excavator.Body_Slider = Slider("Body_Slider");
        excavator.Arm_Slider = Slider("Arm_Slider");
        excavator.Elbow_Slider = Slider("Elbow_Slider");
        excavator.Hand_Slider = Slider("Hand_Slider");
        excavator.MechanicalMove = excavator.gameObject.AddComponent<AudioSource>();

        ExcavatorCollision bucket = Part("Bucket", excavator.Hand_T).AddComponent<ExcavatorCollision>();
        // The tests expect Cement shown while the bucket is loaded and Particle shown while it
        // pours.
        bucket.Cement = Part("Bucket_Cement", bucket.transform, false);
        bucket.Particle = Part("Particle", bucket.transform, false);
        // Found by its tag; its Animator starts disabled, and the tests expect a pour to enable it
        // until the bucket empties.
        bucket.truck = Part("Truck", tag: "Truck");
        bucket.truck.AddComponent<BoxCollider>();
        bucket.truck.AddComponent<Animator>().enabled = false;
        return (excavator, bucket, Part("Cement", tag: "Cement").AddComponent<BoxCollider>());
    }

    public static (TruckControls truck, Collider finishPoint) TruckLevel()
    {
        Manager();
        Fader fader = Part("Fader").AddComponent<Fader>();
        fader.Fade_Screen = fader.gameObject.AddComponent<CanvasGroup>();

        TruckControls truck = Part("Truck").AddComponent<TruckControls>();
        truck.transform.position = new Vector3(0, 1, 0);
        truck.gameObject.AddComponent<Rigidbody>();
        truck.Trailer_T = Part("Trailer", truck.transform).transform;
        truck.Door_T = Part("Door", truck.Trailer_T).transform;
        truck.minTrailer = -50;
        truck.maxTrailer = 0;
        truck.minDoor = -60;
        truck.maxDoor = 0;
        truck.Trailer_Speed = 2;
        truck.Door_Speed = 3;
        truck.Truck_Controls = Part("Truck_Controls", active: false);
        truck.Trailer_Slider = Slider("Trailer_Slider");
        truck.Door_Slider = Slider("Door_Slider");
        truck.MechanicalMove = truck.gameObject.AddComponent<AudioSource>();
        truck.FillObject = Part("FillObject", truck.Trailer_T);
        truck.FillObject.AddComponent<Animator>().enabled = false;
        truck.FillParticle = Part("FillParticle", truck.Trailer_T, false);
        truck.Loaded = true;

        GameObject finishPoint = Part("FinishPoint", tag: "FinishPoint");
        finishPoint.transform.position = new Vector3(40, 0, 25);
        // A quarter turn about Y, which the snap test expects the truck to copy exactly.
        finishPoint.transform.rotation = new Quaternion(0, 0.7071068f, 0, 0.7071068f);
        return (truck, finishPoint.AddComponent<BoxCollider>());
    }

    public static RoadCleanerControls RoadCleaner()
    {
        // Built alone, with no GameManager or Fader; minLifter is below 0, so the lifter's angle
        // reads back near 360 unless passed through Signed.
        RoadCleanerControls cleaner = Part("RoadCleaner").AddComponent<RoadCleanerControls>();
        cleaner.Lifter_T = Part("Lifter", cleaner.transform).transform;
        cleaner.minLifter = -20;
        cleaner.maxLifter = 30;
        cleaner.Lifter_Speed = 2;
        cleaner.Cleaner_Controls = Part("Cleaner_Controls", active: false);
        cleaner.Cleaner_Slider = Slider("Cleaner_Slider");
        cleaner.MechanicalMove = cleaner.gameObject.AddComponent<AudioSource>();
        return cleaner;
    }
}
