/*
 * Checks each vehicle's slider-driven joints and the preferences' saved keys, building parts
 * through Levels on a cleared engine. Angles are read through Signed, so a min below 0 compares as
 * a negative angle rather than a value near 360. The facts share static engine state, saved
 * preferences and Instance fields, which is why parallel test runs are turned off.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The sliders' jobs, each on an empty scene that the host builds as the level would hold it.
/// </summary>
public class VehicleTests
{
    public VehicleTests()
    {
        Engine.Clear();
    }

    /// <summary>
    /// The excavator's body turns about Y; every other joint here turns about X.
    /// </summary>
    static float Angle(Transform part, bool aboutY) => Levels.Signed(aboutY ? part.localEulerAngles.y : part.localEulerAngles.x);

    [Fact]
    public void ExcavatorJointsTurnBySpeedAndStopAtTheirLimits()
    {
        ExcavatorControls excavator = Levels.ExcavatorLevel().excavator;
        var joints = new (Slider slider, Transform part, bool aboutY, float min, float max, float speed)[]
        {
            (excavator.Body_Slider, excavator.Body_T, true, excavator.minBody, excavator.maxBody, excavator.Body_Speed),
            (excavator.Arm_Slider, excavator.Arm_T, false, excavator.minArm, excavator.maxArm, excavator.Arm_Speed),
            (excavator.Elbow_Slider, excavator.Elbow_T, false, excavator.minElbow, excavator.maxElbow, excavator.ElbowSpeed),
            (excavator.Hand_Slider, excavator.Hand_T, false, excavator.minHand, excavator.maxHand, excavator.Hand_Speed),
        };
        // With every slider at 0.5, the first frames run Start, show the controls and leave all
        // joints at 0 with no sound.
        Levels.Frames(3);
        Assert.True(excavator.Excavator_Controls.activeSelf);
        Assert.False(excavator.MechanicalMove.isPlaying);
        foreach (var joint in joints)
        {
            Assert.Equal(0, Angle(joint.part, joint.aboutY));
            joint.slider.value = 1;
            Levels.Frames(1);
            // One frame at full slider turns the joint by exactly its speed, for example 3 degrees
            // for the body and 2.5 for the elbow.
            Assert.Equal(joint.speed, Angle(joint.part, joint.aboutY));
            Assert.True(excavator.MechanicalMove.isPlaying);
            Levels.Frames(60);
            Assert.Equal(joint.max, Angle(joint.part, joint.aboutY));
            // The sound stops once the joint rests at its limit, even though the slider is still
            // held at 1.
            Assert.False(excavator.MechanicalMove.isPlaying);
            joint.slider.value = 0;
            // The longest lowering, the body from 60 down to -60 at 3 a frame, needs 40 of these
            // frames.
            Levels.Frames(60);
            Assert.Equal(joint.min, Angle(joint.part, joint.aboutY));
            Assert.False(excavator.MechanicalMove.isPlaying);
            // Back to hold, so this joint stays at its min and the next joint's sound check sees
            // only that joint moving.
            joint.slider.value = 0.5f;
        }
    }

    [Fact]
    public void RoadCleanerLifterRisesToMaxAndLowersToANegativeMin()
    {
        RoadCleanerControls cleaner = Levels.RoadCleaner();
        cleaner.Cleaner_Slider.value = 1;
        Levels.Frames(40);
        Assert.Equal(cleaner.maxLifter, Angle(cleaner.Lifter_T, false));
        cleaner.Cleaner_Slider.value = 0;
        Levels.Frames(40);
        // Asserting that the min is negative makes the check go through Signed: the lifter's angle
        // is stored as 340 and read back as -20.
        Assert.True(cleaner.minLifter < 0);
        Assert.Equal(cleaner.minLifter, Angle(cleaner.Lifter_T, false));
        Assert.False(cleaner.MechanicalMove.isPlaying);
    }

    [Fact]
    public void TruckTiltsWithinItsRangesAndAnEmptyTipCountsNothing()
    {
        TruckControls truck = Levels.TruckLevel().truck;
        // An empty truck tipped fully must neither spill nor count anything, so GameStatus stays
        // null.
        truck.Loaded = false;
        truck.Trailer_Slider.value = 0;
        truck.Door_Slider.value = 0;
        Levels.Frames(40);
        Assert.Equal(truck.minTrailer, Angle(truck.Trailer_T, false));
        Assert.Equal(truck.minDoor, Angle(truck.Door_T, false));
        Assert.False(truck.FillParticle.activeSelf);
        Assert.Equal(1, GameManager.Instance.Objectives);
        Assert.Null(GameManager.Instance.GameStatus);
        truck.Trailer_Slider.value = 1;
        truck.Door_Slider.value = 1;
        Levels.Frames(40);
        Assert.Equal(truck.maxTrailer, Angle(truck.Trailer_T, false));
        Assert.Equal(truck.maxDoor, Angle(truck.Door_T, false));
    }

    [Fact]
    public void PreferencesSaveUnderTheirKeysAndResetBringsBackTheDefaults()
    {
        Preferences preferences = Preferences.Instance;
        preferences.Level = 4;
        preferences.RemoveAds = 1;
        preferences.Vehicle_3 = 1;
        preferences.RateUs = 0;
        // Each default passed to GetInt differs from the value just set, so a missing or misnamed
        // key would fail the check.
        Assert.Equal(4, PlayerPrefs.GetInt("level", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("ads", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Vehicle_3", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("rateUs", 1));
        preferences.Reset();
        Assert.Equal(1, preferences.Level);
        Assert.Equal(1, preferences.RateUs);
        Assert.All(new[] { preferences.Coins, preferences.isRate, preferences.RemoveAds, preferences.Vehicle_1,
            preferences.Vehicle_2, preferences.Vehicle_3, preferences.Vehicle_4, preferences.Vehicle_5 }, value => Assert.Equal(0, value));
    }
}
