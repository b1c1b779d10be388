/*
 * Raises and lowers a road cleaner's lifter from a single UI slider. Once per frame it steps the
 * lifter's local X rotation between minLifter and maxLifter and plays a movement sound while the
 * lifter moves.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoadCleanerControls : MonoBehaviour
{
    [Header("Vehicle Parts")]
    public Transform Lifter_T;

    [Header("Movement Ranges")]
    public float minLifter;
    public float maxLifter;

    [Header("Movement Speed")]
    public float Lifter_Speed;

    [Header("UI Elements")]
    public GameObject Cleaner_Controls;
    public Slider Cleaner_Slider;

    [Header("Cleaner SFX")]
    public AudioSource MechanicalMove;

    float angle;
    // Start is called before the first frame update
    void Start()
    {
        Cleaner_Controls.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        LifterMovement();
        
    }

    #region Common Functions

    void LifterMovement()
    {
         // Above 0.5 raises and below 0.5 lowers. Exactly 0.5 does nothing and leaves the sound in
         // its last state.
         if(Cleaner_Slider.value>0.5)
        {
            angle = Lifter_T.transform.localEulerAngles.x;
            // Maps 0..360 to -180..180; for example 300 becomes -60, so a negative minLifter can
            // be compared directly.
            angle = angle>180 ? angle-360:angle;

            // The limit is checked before the step, so the lifter can end up to one Lifter_Speed
            // past it.
            if(angle<maxLifter)
            {
                Lifter_T.localEulerAngles += new Vector3(Lifter_Speed,0,0);
                PlayAudio(true);
            }
            else
            {
                PlayAudio(false);
            }
        }

        else if(Cleaner_Slider.value<0.5)
        {
            angle = Lifter_T.transform.localEulerAngles.x;
            angle = angle>180 ? angle-360:angle;

            if(angle > minLifter)
            {
                Lifter_T.localEulerAngles -= new Vector3(Lifter_Speed,0,0);
                PlayAudio(true);
            }
             else
            {
                PlayAudio(false);
            }
        }
    }
     /// <summary>
     /// Nothing restarts while the clip is already playing; a stop request ends the clip
     /// immediately.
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
