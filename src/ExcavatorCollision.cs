/*
 * Runs a load-and-pour cycle for a trigger collider on the excavator. Entering a "Cement" trigger
 * shows Cement and sets loaded, and entering a "Truck" trigger while loaded and idle shows
 * Particle and enables that truck's Animator. ResetParticles then waits four seconds and clears
 * the cycle so it can repeat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExcavatorCollision : MonoBehaviour
{
    public GameObject Cement;
    ExcavatorControls excavator;
    public GameObject Particle;
    public GameObject truck;
    bool clawstate;
    int count;
    public bool trigger,loaded;
    // Start is called before the first frame update
    void Start()
    {
        excavator = gameObject.GetComponentInParent<ExcavatorControls>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("Cement"))
        {
            Cement.SetActive(true);
            loaded = true;
        }
        else if(col.gameObject.CompareTag("Truck") && !trigger && loaded)
        {
            // Blocks further pours until ResetParticles clears it.
            trigger = true;
            Particle.SetActive(true);
            StartCoroutine(ResetParticles());
            col.gameObject.GetComponent<Animator>().enabled = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if(col.gameObject.CompareTag("Truck"))
        {
            Particle.SetActive(false);
            // Leaving the truck stops the effect early, but trigger and loaded stay set until the
            // coroutine runs.
            col.gameObject.GetComponent<Animator>().enabled = false;
        }
    }

    IEnumerator ResetParticles()
    {
        yield return new WaitForSeconds(4);
        count++;
        // The test is equality, not >=, so only the third finished pour changes the objectives.
        if(count==3)
        {
        GameManager.Instance.Objectives--;
        GameManager.Instance.LevelCheck();
        }
        Particle.SetActive(false);
        Cement.SetActive(false);
        trigger = false;
        loaded = false;
        truck.GetComponent<Animator>().enabled = false;
        
    }
}
