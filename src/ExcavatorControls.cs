/*
 * Drives a four-joint excavator rig from UI sliders. Each frame Update moves the body about its
 * local Y axis, then the arm, elbow and hand about local X, in that order. A slider above 0.5
 * steps its joint up by its speed, below 0.5 steps it down, and exactly 0.5 leaves it alone. Every
 * step is checked against a min/max pair and drives one shared AudioSource through PlayAudio.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExcavatorControls : MonoBehaviour
{
    [Header("Excavator Parts")]
    public Transform Body_T;
    public Transform Arm_T;
    public Transform Elbow_T;
    public Transform Hand_T;

    [Header("Movement Ranges")]
    public float minBody;
    public float maxBody;
    public float minArm ;
    public float maxArm;
    public float minElbow ;
    public float maxElbow ;
    public float minHand ;
    public float maxHand;

    [Header("Movement Speed")]
    public float Body_Speed;
    public float Arm_Speed;
    public float ElbowSpeed;
    public float Hand_Speed;

    [Header("UI Elements")]
    public GameObject Excavator_Controls;
    public Slider Body_Slider, Arm_Slider, Elbow_Slider, Hand_Slider;

    [Header("Excavator SFX")]
    public AudioSource MechanicalMove;

    /// <summary>
    /// Scratch value reused by every movement method; it holds the current joint's angle mapped to
    /// -180..180.
    /// </summary>
    float angle;
    [HideInInspector]public bool ClawState = true;
    // Start is called before the first frame update
    void Start()
    {
        // Shows the slider panel when the excavator starts.
        Excavator_Controls.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        BodyMovement();
        ArmMovement();
        ElbowMovement();
        HandMovement();
      
    }

    #region Common Functions

    void BodyMovement()
    {
        // The slider acts as a three-way switch; its distance from 0.5 does not change the speed.
        if(Body_Slider.value>0.5)
        {
            angle = Body_T.transform.localEulerAngles.y;
            // Euler angles read back as 0..360, so 350 becomes -10 here, which lets negative
            // limits such as minBody = -45 compare correctly.
            angle = angle>180 ? angle-360:angle;

            // The limit is tested before stepping, so the joint can pass it by up to one step:
            // with maxBody 30, Body_Speed 2 and angle 29, it ends at 31.
            if(angle<maxBody)
            {
                // Speed is added once per frame with no time scaling, so degrees per second follow
                // the frame rate.
                Body_T.localEulerAngles += new Vector3(0,Body_Speed,0);
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }

        else if(Body_Slider.value<0.5)
        {
            angle = Body_T.transform.localEulerAngles.y;
            angle = angle>180 ? angle-360:angle;

            if(angle > minBody)
            {
                Body_T.localEulerAngles -= new Vector3(0,Body_Speed,0);
                PlayAudio(true);
            }
             else
            {
                PlayAudio(false);
            }
        }
    }

    void ArmMovement()
    {
         if(Arm_Slider.value>0.5)
        {
            angle = Arm_T.transform.localEulerAngles.x;
            angle = angle>180 ? angle-360:angle;

            if(angle<maxArm)
            {
                Arm_T.localEulerAngles += new Vector3(Arm_Speed,0,0);
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }

        else if(Arm_Slider.value<0.5)
        {
            angle = Arm_T.transform.localEulerAngles.x;
            angle = angle>180 ? angle-360:angle;

            if(angle > minArm)
            {
                Arm_T.localEulerAngles -= new Vector3(Arm_Speed,0,0);
                PlayAudio(true);
            }
             else
            {
                PlayAudio(false);
            }
        }
    }

    void ElbowMovement()
    {
         if(Elbow_Slider.value>0.5)
        {
            angle = Elbow_T.transform.localEulerAngles.x;
            angle = angle>180 ? angle-360:angle;

            if(angle<maxElbow)
            {
                Elbow_T.localEulerAngles += new Vector3(ElbowSpeed,0,0);
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }

        else if(Elbow_Slider.value<0.5)
        {
            angle = Elbow_T.transform.localEulerAngles.x;
            angle = angle>180 ? angle-360:angle;

            if(angle > minElbow)
            {
                Elbow_T.localEulerAngles -= new Vector3(ElbowSpeed,0,0);
                PlayAudio(true);
            }
             else
            {
                PlayAudio(false);
            }
        }
    }

    void HandMovement()
    {
        if(Hand_Slider.value>0.5)
        {
            angle = Hand_T.transform.localEulerAngles.x;
            angle = angle>180 ? angle-360:angle;

            if(angle<maxHand)
            {
                Hand_T.localEulerAngles += new Vector3(Hand_Speed,0,0);
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }

        else if(Hand_Slider.value<0.5)
        {
            angle = Hand_T.transform.localEulerAngles.x;
            angle = angle>180 ? angle-360:angle;

            if(angle > minHand)
            {
                Hand_T.localEulerAngles -= new Vector3(Hand_Speed,0,0);
                PlayAudio(true);
            }
             else
            {
                PlayAudio(false);
            }
        }
    }
     /// <summary>
     /// Play is only called when the source is idle, so the clip is not restarted every frame;
     /// false stops it outright. All four joints share this source, so within one frame the last
     /// call made decides whether the sound continues.
     /// </summary>
     void PlayAudio(bool trigger)
    {
        if(trigger)
        {
          if(!MechanicalMove.isPlaying)
          {
              MechanicalMove.Play();
          }
        }
        else if(!trigger)
        {
            MechanicalMove.Stop();
        }
    }
    #endregion
}
