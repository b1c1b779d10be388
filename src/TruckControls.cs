/*
 * Drives a dump truck's trailer and door from UI sliders and decides, from how far the trailer is
 * tipped, whether a delivery succeeds or the level is lost. Tipping the trailer past -30 degrees
 * while Loaded at a FinishPoint starts the unload animation and an UnloadStatus check five seconds
 * later that lowers GameManager's objectives. Tipping it while Loaded anywhere else sets
 * GameStatus to "Loose" once. OnTriggerEnter and OnTriggerExit maintain Destination, and the
 * trailer logic reads it each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TruckControls : MonoBehaviour
{
    [Header("Vehicle Parts")]
    public Transform Trailer_T;
    public Transform Door_T;

    [Header("Movement Ranges")]
    public float minTrailer;
    public float maxTrailer;
    public float minDoor;
    public float maxDoor ;

    [Header("Movement Speed")]
    public float Trailer_Speed;
    public float Door_Speed;

    [Header("UI Elements")]
    public GameObject Truck_Controls;
    public Slider Trailer_Slider, Door_Slider;

    [Header("Truck SFX")]
    public AudioSource MechanicalMove;

    [Header("Filling Objects")]
    public GameObject FillObject;
    public GameObject FillParticle;

    float angle;
    /// <summary>
    /// Loaded is only read in this class, so the tipping outcomes depend on another script setting
    /// it.
    /// </summary>
    public bool Loaded,Unloaded,Destination;
    /// <summary>
    /// trigger makes sure the lose state is reported at most once per truck.
    /// </summary>
    bool trigger,opened;

    // Start is called before the first frame update
    void Start()
    {
        Truck_Controls.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        TrailerMovement();
        DoorMovement();
    }

    #region Common Functions

    void TrailerMovement()
    {
         if(Trailer_Slider.value>0.5)
        {
            angle = Trailer_T.transform.localEulerAngles.x;
            angle = angle>180 ? angle-360:angle;

            if(angle<maxTrailer)
            {
                Trailer_T.localEulerAngles += new Vector3(Trailer_Speed,0,0);
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }

        else if(Trailer_Slider.value<0.5)
        {
            angle = Trailer_T.transform.localEulerAngles.x;
            angle = angle>180 ? angle-360:angle;

            if(angle > minTrailer)
            {
                Trailer_T.localEulerAngles -= new Vector3(Trailer_Speed,0,0);
                // The test uses the angle read before this frame's step and only runs while
                // lowering; raising the trailer never touches Unloaded or the fill effects.
                if(angle<= -30)
                {
                    if(Destination && Loaded)
                    {
                        // Unloaded stops a continued hold below -30 from restarting the animation
                        // and coroutine every frame.
                        if(!Unloaded)
                        {
                        Unloaded = true; 
                        FillParticle.SetActive(true);
                        UnloadVehicle();
                        StartCoroutine(UnloadStatus());
                        }                
                    }
                    else if(Loaded && !Destination)
                    {
                        // Unlike the destination case, the effect and the Unload trigger repeat
                        // every frame the trailer keeps lowering here; only the lose report is
                        // guarded.
                        FillParticle.SetActive(true);
                        UnloadVehicle();
                        if(!trigger)
                        {
                          trigger = true;
                          GameManager.Instance.GameStatus = "Loose";
                          GameManager.Instance.LevelCheck();
                        }
                    }
                }
                else
                {
                  // Lowering from above -30 is the only place Unloaded is cleared, and that is
                  // what lets UnloadStatus detect a failed unload.
                  Unloaded = false;
                  FillParticle.SetActive(false);
                  FillObject.GetComponent<Animator>().enabled = false;
                }
                PlayAudio(true);
            }
             else
            {
                PlayAudio(false);
            }
        }
    }

    void DoorMovement()
    {
        if(Door_Slider.value>0.5)
        {
            angle = Door_T.transform.localEulerAngles.x;
            angle = angle>180 ? angle-360:angle;

            if(angle<maxDoor)
            {
                Door_T.localEulerAngles += new Vector3(Door_Speed,0,0);
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }

        else if(Door_Slider.value<0.5)
        {
            angle = Door_T.transform.localEulerAngles.x;
            angle = angle>180 ? angle-360:angle;

            if(angle > minDoor)
            {
                Door_T.localEulerAngles -= new Vector3(Door_Speed,0,0);
                // opened follows the door's angle before the step and is only updated while the
                // door is lowering.
                if(angle<=-45)
                {
                    opened = true;
                }
                else
                {
                    opened = false;
                }
                PlayAudio(true);
            }
             else
            {
                PlayAudio(false);
            }
        }
    }

    public void UnloadVehicle()
    {
        FillObject.GetComponent<Animator>().enabled = true;
        // The Animator is enabled before the trigger is set, because the trailer branch disables
        // it while lowering above -30.
        FillObject.GetComponent<Animator>().SetTrigger("Unload");
    }

    IEnumerator UnloadStatus()
    {
        // After five seconds, a still-set Unloaded counts as a delivery; otherwise the level is
        // lost, unless that was already reported.
        yield return new WaitForSeconds(5);
        if(Unloaded)
        {
            GameManager.Instance.Objectives--;
            GameManager.Instance.LevelCheck();
        }
        else if(!Unloaded && !trigger)
        {
            trigger = true;
            GameManager.Instance.GameStatus = "Loose";
            GameManager.Instance.LevelCheck();
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("FinishPoint"))
        {
            Destination = true;
            // Removing the finish point's BoxCollider stops this trigger from firing again for the
            // same point.
            Destroy(col.gameObject.GetComponent<BoxCollider>());
            Fader.Instance.FadeIn(0.1f).FadeOut(2);
            // Physics is paused while the truck is snapped onto the point's X, Z and rotation,
            // keeping its own height, then resumed.
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
            gameObject.transform.position = new Vector3(col.gameObject.transform.position.x, gameObject.transform.position.y,col.gameObject.transform.position.z);
            gameObject.transform.rotation = col.gameObject.transform.rotation;
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if(col.gameObject.CompareTag("FinishPoint"))
        {
            Destination = false;
        }
    }
    /// <summary>
    /// The parameter shadows the trigger field, so this method never reads or changes the
    /// lose-report flag.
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
