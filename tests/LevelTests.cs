/*
 * Checks how the excavator and tipper truck levels are won or lost: pours counted into the truck,
 * tipping at or away from the finish point, and the snap and fade on arrival. Each fact builds its
 * level through Levels, drives OnTriggerEnter and the sliders itself, and counts time in
 * half-second frames.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Objectives, winning and losing, each on an empty scene that the host builds as the level would
/// hold it.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// xUnit makes a new instance per fact, so each starts with no behaviours or coroutines and
    /// Time at 0; the static Instance fields and saved preferences carry over.
    /// </summary>
    public LevelTests()
    {
        Engine.Clear();
    }

    /// <summary>
    /// The saved level is compared with the value read before play, since preferences persist
    /// across facts and runs.
    /// </summary>
    static void AssertWon(int levelBefore)
    {
        Assert.Equal(0, GameManager.Instance.Objectives);
        Assert.Equal("Win", GameManager.Instance.GameStatus);
        Assert.True(GameManager.Instance.LevelComplete_Panel.activeSelf);
        Assert.Equal(levelBefore + 1, Preferences.Instance.Level);
    }

    static void AssertLost()
    {
        Assert.Equal("Loose", GameManager.Instance.GameStatus);
        Assert.True(GameManager.Instance.LevelFailed_Panel.activeSelf);
        Assert.False(GameManager.Instance.LevelComplete_Panel.activeSelf);
    }

    [Fact]
    public void ThirdPourIntoTheTruckWinsTheLevel()
    {
        var (_, bucket, cement) = Levels.ExcavatorLevel();
        Collider truck = bucket.truck.GetComponent<Collider>();
        Animator truckAnimator = bucket.truck.GetComponent<Animator>();
        int level = Preferences.Instance.Level;
        Levels.Frames(1);
        bucket.gameObject.SendMessage("OnTriggerEnter", truck);
        Assert.False(bucket.Particle.activeSelf);
        for (int pour = 1; pour <= 3; pour++)
        {
            // Objectives stays at 1 through the first two pours, so the win takes three.
            Assert.Equal(1, GameManager.Instance.Objectives);
            bucket.gameObject.SendMessage("OnTriggerEnter", cement);
            Assert.True(bucket.loaded);
            Assert.True(bucket.Cement.activeSelf);
            // The second touch checks that a duplicate trigger counts once: if it were counted
            // twice, Objectives would reach 0 during pour 2 and the check at the top of pour 3
            // would fail.
            bucket.gameObject.SendMessage("OnTriggerEnter", truck);
            bucket.gameObject.SendMessage("OnTriggerEnter", truck);
            Assert.True(bucket.Particle.activeSelf);
            Assert.True(truckAnimator.enabled);
            // Seven frames are 3.5 s, still pouring; the eighth reaches 4 s and resets the bucket,
            // particle and truck animator.
            Levels.Frames(7);
            Assert.True(bucket.loaded);
            Levels.Frames(1);
            Assert.False(bucket.loaded);
            Assert.False(bucket.Cement.activeSelf);
            Assert.False(bucket.Particle.activeSelf);
            Assert.False(truckAnimator.enabled);
        }
        AssertWon(level);
    }

    [Fact]
    public void LoadedTruckTippedAwayFromTheFinishPointLosesTheLevel()
    {
        TruckControls truck = Levels.TruckLevel().truck;
        truck.Trailer_Slider.value = 0;
        // The trailer tips fully away from the finish point: the load spills, yet the objective
        // stays uncounted and the level is lost.
        Levels.Frames(40);
        Assert.True(truck.FillParticle.activeSelf);
        Assert.Equal("Unload", truck.FillObject.GetComponent<Animator>().trigger);
        Assert.Equal(1, GameManager.Instance.Objectives);
        AssertLost();
    }

    [Fact]
    public void TruckSnapsToTheFinishPointBehindAFadeAndTippingThereWins()
    {
        var (truck, finishPoint) = Levels.TruckLevel();
        Transform point = finishPoint.transform;
        float height = truck.transform.position.y;
        int level = Preferences.Instance.Level;
        Levels.Frames(1);
        truck.gameObject.SendMessage("OnTriggerEnter", finishPoint);
        // x and z come from the finish point, while y stays at the truck's own height.
        Assert.Equal(new Vector3(point.position.x, height, point.position.z), truck.transform.position);
        Assert.Equal(point.rotation, truck.transform.rotation);
        Assert.True(truck.Destination);
        Assert.Null(finishPoint.GetComponent<BoxCollider>());
        // After this 0.1 s frame the screen is black; three half-second frames later it is still
        // partly dark and one more clears it, so the view returns between 1.6 s and 2.1 s after
        // arrival.
        Levels.Frames(1, 0.1f);
        Assert.Equal(1, Fader.Instance.Fade_Screen.alpha);
        Levels.Frames(3);
        Assert.True(Fader.Instance.Fade_Screen.alpha > 0);
        Levels.Frames(1);
        Assert.Equal(0, Fader.Instance.Fade_Screen.alpha);

        truck.Trailer_Slider.value = 0;
        Levels.Frames(16);
        Assert.True(truck.FillParticle.activeSelf);
        Assert.Equal(1, GameManager.Instance.Objectives);
        Levels.Frames(12);
        AssertWon(level);
    }

    [Fact]
    public void TipAtTheFinishPointThatIsLoweredAgainFromAboveMinus30LosesTheLevel()
    {
        var (truck, finishPoint) = Levels.TruckLevel();
        truck.gameObject.SendMessage("OnTriggerEnter", finishPoint);
        truck.Trailer_Slider.value = 0;
        // Lowered, raised for three frames, lowered for one and then held, this tip is not
        // Unloaded, and twelve frames later the level is lost with the objective uncounted.
        Levels.Frames(16);
        truck.Trailer_Slider.value = 1;
        Levels.Frames(3);
        truck.Trailer_Slider.value = 0;
        Levels.Frames(1);
        truck.Trailer_Slider.value = 0.5f;
        Assert.False(truck.Unloaded);
        Levels.Frames(12);
        Assert.Equal(1, GameManager.Instance.Objectives);
        AssertLost();
    }
}
