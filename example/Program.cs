/*
 * Plays the excavator, tipper truck and road cleaner levels in turn, driving sliders and
 * OnTriggerEnter as a player and the physics would, and printing the scripts' state after each
 * step. Engine.Clear between levels stops the earlier level's behaviours being called and sets
 * Time back to 0.
 */
using System;
using UnityEngine;

// Plays each level as the engine would, and prints what the scripts did after each step.

Console.WriteLine("Excavator level");
var (excavator, bucket, cement) = Levels.ExcavatorLevel();
Collider truck = bucket.truck.GetComponent<Collider>();
// One frame first, so every script's Start has run before a slider moves.
Levels.Frames(1);
excavator.Arm_Slider.value = 1;
Levels.Frames(1);
Console.WriteLine($"  arm slider up, 1 frame: arm {Levels.Signed(excavator.Arm_T.localEulerAngles.x)}, sound {excavator.MechanicalMove.isPlaying}");
Levels.Frames(30);
Console.WriteLine($"  30 frames more: arm {Levels.Signed(excavator.Arm_T.localEulerAngles.x)} (max {excavator.maxArm}), sound {excavator.MechanicalMove.isPlaying}");
// Back to the hold value, so the arm stays where it is during the pours.
excavator.Arm_Slider.value = 0.5f;
for(int pour = 1; pour <= 3; pour++)
{
    bucket.gameObject.SendMessage("OnTriggerEnter", cement);
    Console.WriteLine($"  bucket touches the cement: loaded {bucket.loaded}, cement shown {bucket.Cement.activeSelf}");
    bucket.gameObject.SendMessage("OnTriggerEnter", truck);
    Console.WriteLine($"  pour {pour} into the truck: particle {bucket.Particle.activeSelf}, truck animator {truck.GetComponent<Animator>().enabled}");
    // Eight half-second frames are 4 s, just enough for a pour to finish in the tests; Objectives
    // drops to 0 only on the third pour, and GameStatus stays null until then.
    Levels.Frames(8);
    Console.WriteLine($"  4 s later: loaded {bucket.loaded}, objectives {GameManager.Instance.Objectives}, status {GameManager.Instance.GameStatus ?? "playing"}");
}
Console.WriteLine($"  complete panel {GameManager.Instance.LevelComplete_Panel.activeSelf}, saved level {Preferences.Instance.Level}");

Console.WriteLine("Tipper truck level");
Engine.Clear();
var (tipper, finishPoint) = Levels.TruckLevel();
Levels.Frames(1);
tipper.gameObject.SendMessage("OnTriggerEnter", finishPoint);
Vector3 at = tipper.transform.position;
Console.WriteLine($"  truck touches the finish point: stands at ({at.x}, {at.y}, {at.z}), destination {tipper.Destination}, finish collider {finishPoint.GetComponent<BoxCollider>() != null}");
// The tests expect this 0.1 s frame to turn the screen fully black and the four frames after it to
// clear it again.
Levels.Frames(1, 0.1f);
Console.WriteLine($"  0.1 s later: screen alpha {Fader.Instance.Fade_Screen.alpha}");
Levels.Frames(4);
Console.WriteLine($"  2 s later: screen alpha {Fader.Instance.Fade_Screen.alpha}");
tipper.Trailer_Slider.value = 0;
Levels.Frames(16);
Console.WriteLine($"  trailer lowered 16 frames: trailer {Levels.Signed(tipper.Trailer_T.localEulerAngles.x)}, fill particle {tipper.FillParticle.activeSelf}, fill trigger {tipper.FillObject.GetComponent<Animator>().trigger}");
Levels.Frames(10);
Console.WriteLine($"  5 s later: trailer {Levels.Signed(tipper.Trailer_T.localEulerAngles.x)}, objectives {GameManager.Instance.Objectives}, status {GameManager.Instance.GameStatus}, saved level {Preferences.Instance.Level}");

Console.WriteLine("Road cleaner");
// No GameManager is built for the cleaner, so only the lifter and the sound are read.
Engine.Clear();
RoadCleanerControls cleaner = Levels.RoadCleaner();
cleaner.Cleaner_Slider.value = 1;
Levels.Frames(20);
Console.WriteLine($"  slider up 20 frames: lifter {Levels.Signed(cleaner.Lifter_T.localEulerAngles.x)} (max {cleaner.maxLifter}), sound {cleaner.MechanicalMove.isPlaying}");
