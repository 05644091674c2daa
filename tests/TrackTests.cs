/*
 * Plays tracks through the player to check that loading all four tracks grants the exploration
 * achievement, and that a speed power-up raises top speed only for its lifetime.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class TrackTests : PlayerTest
{
    [Fact]
    public void ExploringAllFourTracksUnlocksTheAchievement()
    {
        Assert.DoesNotContain("achievement: ACHIEVEMENT_ID_PLACEHOLDER", Run("load TrackN0", "load TrackN1", "load TrackN2"));
        // Each loaded track leaves its own explored flag set to 1.
        Assert.Equal(1, PlayerPrefs.GetInt("TrackN2Explored"));
        // The lowercase name still loads the fourth track and completes the set.
        Assert.Contains("achievement: ACHIEVEMENT_ID_PLACEHOLDER", Run("load trackn3"));
    }

    [Fact]
    public void SpeedPowerUpMultipliesTopSpeedForItsLifetime()
    {
        Run("load TrackN0");
        CarController car = Find("PlayerCar").GetComponent<CarController>();
        // Calling Hit directly stands for the car touching the bonus.
        Find("SpeedBonus").GetComponent<CollectableEffectMaxSpeed>().Hit(car.gameObject);
        Run("wait 4.9");
        Assert.Equal(300f, car.m_Topspeed);
        // The boost ends between 4.9 and 5.1 seconds, taking the bonus object with it.
        Run("wait 0.2");
        Assert.Equal(200f, car.m_Topspeed);
        Assert.Null(Find("SpeedBonus"));
    }
}
