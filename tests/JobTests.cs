/*
 * Plays the game's jobs end to end through the Play base class. Each test launches, sometimes with
 * a version string, then sends text commands with Do, reads values back with Ask and reads printed
 * objects with Shown. It checks the results against PlayerPrefs, QualitySettings, Application and
 * RCC_Settings. Prefs outlive a Launch, so a second Launch in one test checks what the save keeps
 * and how a version change rebuilds it.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of the game, each played from the example's start as the player types it, then the
/// branches they rest on.
/// </summary>
public class JobTests : Play
{
    /// <summary>
    /// The orange tint that marks a chosen button or option, formatted as Color prints it so it can
    /// be matched in Shown text.
    /// </summary>
    static readonly string selected = new Color(1f, 0.6f, 0f).ToString();

    [Fact]
    public void ThePreloaderOpensTheGarage()
    {
        // Launch's text starts with the first scene marker printed, so the preloader must reach
        // the garage before any other scene appears.
        Assert.StartsWith("[scene Garage_scene]", Launch());
    }

    [Fact]
    public void AFirstLaunchMakesTheSaveAndPlacesTheCar()
    {
        // A save made from nothing holds 25000 money and owns and selects AE86. It also carries
        // per-car defaults such as the CLA45 turbo stage and the GT86 body colour, a gearbox pref
        // of 0 that matches automatic gears, and a frame rate of 60.
        Assert.Contains("New car RWB", Launch());
        Assert.Equal("25000", Ask("PlayerValues getValue PLAYERMONEY"));
        Assert.Equal("True", Ask("PlayerValues isCarBought AE86"));
        Assert.Equal("AE86", Ask("PlayerValues getValue CURRENTCAR"));
        Assert.Equal("3", Ask("PlayerValues getValue CLA45_TURBO"));
        Assert.Equal("0.46.93", Ask("PlayerValues getValue GT86_BODYCOLOR"));
        Assert.Equal(0, PlayerPrefs.GetInt("gearbox"));
        Assert.True(RCC_Settings.Instance.useAutomaticGear);
        Assert.Equal(60, Application.targetFrameRate);
        // The current car's clone is placed at (0, 0, 6) in the garage.
        Assert.Equal("(0.00, 0.00, 6.00)", Ask("AE86(Clone) position"));
    }

    [Fact]
    public void OnlyANewVersionRebuildsTheSaveAndItKeepsWhatIsOwned()
    {
        // Buying 240SX for 15000 leaves 10000; the two colour writes show what a rebuild keeps and
        // what it resets.
        Launch("1.0");
        Do("Dealership SetActive true", "Cars nextCarReplacer", "Buy Click", "PlayerValues setValue 240SX_BODYCOLOR 1.2.3",
            "PlayerValues setValue GT86_BODYCOLOR 1.2.3");
        // Relaunching with the same version leaves the save alone, so the GT86 colour written
        // above survives.
        Assert.DoesNotContain("older version", Launch("1.0"));
        Assert.Equal("1.2.3", Ask("PlayerValues getValue GT86_BODYCOLOR"));
        // A newer version restores defaults such as the GT86 colour and records the new Version.
        // It keeps owned cars, their paint, the money and the current car, which spawns in the
        // garage.
        Assert.Contains("Its car from older version 240SX", Launch("1.1"));
        Assert.Equal("1.1", PlayerPrefs.GetString("Version"));
        Assert.Equal("0.46.93", Ask("PlayerValues getValue GT86_BODYCOLOR"));
        Assert.Equal("1.2.3", Ask("PlayerValues getValue 240SX_BODYCOLOR"));
        Assert.Equal("True", Ask("PlayerValues isCarBought 240SX"));
        Assert.Equal("10000", Ask("PlayerValues getValue PLAYERMONEY"));
        Assert.Equal("(0.00, 0.00, 6.00)", Ask("240SX(Clone) position"));
    }

    [Fact]
    public void TheDealershipSellsWhatThePlayerCanAffordAndSelectsOwnedCars()
    {
        Launch();
        // On the first car, previous keeps AE86 shown, owned and current, so its label reads
        // SELECTED; one next then reaches 240SX.
        Do("Dealership SetActive true", "Cars previousCarReplacer");
        Assert.Contains("Label \"SELECTED\"", Shown("Select"));
        Do("Cars nextCarReplacer");
        Assert.Contains("Price \"15000\"", Shown("Buy"));
        // Buying also selects the car: 25000 - 15000 = 10000 cash, and 240SX becomes current.
        Do("Buy Click");
        Assert.Contains("Label \"SELECTED\"", Shown("Select"));
        Assert.Equal("Cash \"10000\"", Shown("Cash"));
        Assert.Equal("240SX", Ask("PlayerValues getValue CURRENTCAR"));
        Do("Cars nextCarReplacer");
        // A 20000 car is beyond the 10000 held, so it shows as locked and no Buy object is shown.
        Assert.Contains("Price \"20000\"", Shown("Locked"));
        Assert.DoesNotContain("Buy", Do("show"));
        // Button.Click ignores a hidden button, so this Buy click spends nothing; two previous
        // steps then return to AE86, owned but not current.
        Do("Buy Click", "Cars previousCarReplacer", "Cars previousCarReplacer");
        Assert.Equal("10000", Ask("PlayerValues getValue PLAYERMONEY"));
        Assert.Contains("Label \"SELECT\"", Shown("Select"));
        Do("Select Click");
        Assert.Equal("AE86", Ask("PlayerValues getValue CURRENTCAR"));
        Assert.Contains("AE86(Clone)", Do("show"));
    }

    [Fact]
    public void AShownCarIsTestDrivenOnTheNextTrackOnly()
    {
        Launch();
        // Two steps from the first car reach FRLD. The test drive spawns it on the very next track
        // without buying it.
        Do("Dealership SetActive true", "Cars nextCarReplacer", "Cars nextCarReplacer", "TestDrive Click", "Tracks track1");
        Assert.Equal("FRLD(Clone)", Ask("Camera playerCar"));
        Assert.Equal("False", Ask("PlayerValues isCarBought FRLD"));
        Do("SpawnPoint ToMenu", "Tracks track2");
        // Once back in the menu, the following track spawns the current car again.
        Assert.Equal("AE86(Clone)", Ask("Camera playerCar"));
    }

    [Fact]
    public void PartsInstallOwnedStagesFreeAndSellThePreviewedOne()
    {
        Launch();
        // One step up from stock previews STREET at 1000. The player can pay that, so it is not
        // locked, and the saved stage stays 0 until bought.
        Do("Parts SetActive true", "ENGINE upStage");
        string engine = Shown("ENGINE");
        Assert.Contains("Stage \"STREET\"", engine);
        Assert.Contains("Price \"1000\"", engine);
        Assert.DoesNotContain("Locked", engine);
        Assert.Equal("0", Ask("PlayerValues getValue AE86_ENGINE"));
        // Buying takes 1000 from 25000, records 1 as the highest owned stage and applies it to the
        // car's tuning.
        Do("ENGINE buyUpgrade");
        Assert.Equal("Cash \"24000\"", Shown("Cash"));
        Assert.Equal("1", Ask("PlayerValues getValue AE86_ENGINEMAX"));
        Assert.Contains("[ENGINE, 1]", Ask("AE86(Clone) tuning"));
        // Stepping down applies stage 0 to the car at once. Stepping back up to an owned stage
        // installs it again with no charge, so money stays at 24000.
        Do("ENGINE downStage");
        Assert.Contains("[ENGINE, 0]", Ask("AE86(Clone) tuning"));
        Do("ENGINE upStage");
        Assert.Equal("1", Ask("PlayerValues getValue AE86_ENGINE"));
        Assert.Equal("24000", Ask("PlayerValues getValue PLAYERMONEY"));
    }

    [Fact]
    public void APreviewPastWhatThePlayerCanPayIsLocked()
    {
        Launch();
        // With 3000 held, two steps up preview RACING at 4000, more than the player has, so it is
        // locked and has no Buy.
        Do("PlayerValues setValue PLAYERMONEY 3000", "Parts SetActive true", "BRAKES upStage", "BRAKES upStage");
        string brakes = Shown("BRAKES");
        Assert.Contains("Stage \"RACING\"", brakes);
        Assert.Contains("Locked", brakes);
        Assert.Contains("Price \"4000\"", brakes);
        Assert.DoesNotContain("Buy", brakes);
        // One step back shows STREET again, which can be bought, while the saved stage stays 0.
        Do("BRAKES downStage");
        Assert.Contains("Buy", Shown("BRAKES"));
        Assert.Equal("0", Ask("PlayerValues getValue AE86_BRAKES"));
    }

    [Fact]
    public void TuningLoadsShowsAndSavesEachValue()
    {
        Launch();
        Do("Tuning SetActive true");
        string tuning = Shown("Tuning");
        // The labels shown for the stock values, read from the save when the panel opens.
        foreach (string label in new[] { "FRONT CAMBER: -5°", "REAR CAMBER: -1°", "BRAKE PRESSURE: 100%", "BRAKE BALANCE: 70%",
            "TURBO: NO TURBO", "FRONT HEIGHT: 0 cm", "REAR HEIGHT: 0 cm" })
            Assert.Contains("Label \"" + label + "\"", tuning);
        // Setting a slider value raises onValueChanged, which updates the label, the save and the
        // car's tuning. AE86's TURBOPSI slider shows 100 after 40 is set, and its label reads NO
        // TURBO.
        Do("FRONTCAMBER value 12", "REARSUSPENSION value 20", "TURBOPSI value 40");
        tuning = Shown("Tuning");
        Assert.Contains("FRONT CAMBER: -2°", tuning);
        Assert.Contains("REAR HEIGHT: +3 cm", tuning);
        Assert.Contains("TURBOPSI value 100", tuning);
        Assert.Equal("12", Ask("PlayerValues getValue AE86_FRONTCAMBER"));
        Assert.Contains("[FRONTCAMBER, 12]", Ask("AE86(Clone) tuning"));
    }

    [Fact]
    public void ATurboShowsItsPressureInPsi()
    {
        Launch();
        // RX7 has a turbo, so its label reads a pressure in psi; a slider value of 50 gives 3.5
        // psi.
        Do("PlayerValues addCar RX7", "PlayerValues setCurrentCar RX7", "Tuning SetActive true");
        Assert.Contains("TURBO: 7.1 psi", Shown("TURBOPSI"));
        Do("TURBOPSI value 50");
        Assert.Contains("TURBO: 3.5 psi", Shown("TURBOPSI"));
        Assert.Equal("50", Ask("PlayerValues getValue RX7_TURBOPSI"));
    }

    [Fact]
    public void PaintAndRimsAreSavedAndShownOnTheCar()
    {
        Launch();
        // Hue 0.5 with the SV point (1, 0.5) gives RGB (0, 0.5, 0.5), saved under the text shown.
        // Metallic is saved as paint type 2 and tints its button.
        Do("Visuals SetActive true", "Hue value 0.5", "SVBox SetPoint 1 0.5", "Visuals selectMetallic");
        Assert.Equal("0.50.50", Ask("PlayerValues getValue AE86_BODYCOLOR"));
        Assert.Equal("2", Ask("PlayerValues getValue AE86_PAINTTYPE"));
        Assert.Contains("Bodywork bodyMETALLIC RGBA(0.000, 0.500, 0.500, 1.000)", Shown("AE86(Clone)"));
        Assert.Equal("Metallic " + selected, Shown("Metallic"));
        // SV point (0, 0.2) gives a grey of 0.2 for chrome rims, and one next step picks model 7.
        // Each wheel then holds a Rim7 clone painted with that colour.
        Do("Visuals selectRims", "SVBox SetPoint 0 0.2", "Visuals selectChrome", "Visuals nextRims", "Visuals selectRimsModel");
        Assert.Equal("20.20.20", Ask("PlayerValues getValue AE86_RIMSCOLOR"));
        Assert.Equal("7", Ask("PlayerValues getValue AE86_CURRENTRIMS"));
        Assert.Equal("Rims " + selected, Shown("Rims"));
        Assert.Contains("Rim7(Clone)\n        Mesh rimsCHROME RGBA(0.200, 0.200, 0.200, 1.000)", Shown("FL"));
        // Hiding and showing the car applies the rims again, and FL still holds a single Rim7
        // clone.
        Do("AE86(Clone) SetActive false", "AE86(Clone) SetActive true");
        Assert.Equal("FL\n      Rim7(Clone)\n        Mesh rimsCHROME RGBA(0.200, 0.200, 0.200, 1.000)", Shown("FL"));
        // Stepping to the previous rims writes model 6 to the save.
        Do("Visuals previousRims");
        Assert.Equal("6", Ask("PlayerValues getValue AE86_CURRENTRIMS"));
    }

    [Fact]
    public void ThePickersColourShowsOnThePreviewMaterial()
    {
        Launch();
        Do("Visuals SetActive true");
        // The preview material starts white; SV point (0, 0.3) turns it to a grey of 0.3.
        Assert.Equal("Preview preview RGBA(1.000, 1.000, 1.000, 1.000)", Shown("Preview"));
        Do("SVBox SetPoint 0 0.3");
        Assert.Equal("Preview preview RGBA(0.300, 0.300, 0.300, 1.000)", Shown("Preview"));
    }

    [Fact]
    public void OptionsSetTheGearboxAndTheGraphics()
    {
        Launch();
        // Manual gears and mid quality (level 1) are tinted as selected, while AT keeps a white
        // tint.
        Do("Options SetActive true", "Options useManual", "Options setMid");
        string options = Shown("Options");
        Assert.Contains("MN " + selected, options);
        Assert.Contains("MED " + selected, options);
        Assert.Contains("AT RGBA(1.000", options);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        // The relaunch reads the gearbox pref back, so automatic gears are off and MN shows as
        // selected.
        Launch();
        Assert.False(RCC_Settings.Instance.useAutomaticGear);
        Do("Options SetActive true", "Options setLow");
        Assert.Contains("MN " + selected, Shown("Options"));
        Assert.Contains("LOW " + selected, Shown("Options"));
        Do("Options useAutomatic");
        Assert.Equal(0, PlayerPrefs.GetInt("gearbox"));
    }

    [Fact]
    public void EachTrackOpensByName()
    {
        Launch();
        string[] tracks = { "Waterfront", "Mountains", "Green_Track", "City", "DriftTrack", "tt" };
        for (int i = 0; i < tracks.Length; i++)
        {
            // MULT is reset before each track so the check proves that each track button sets it
            // to 1.
            PlayerPrefs.SetInt("MULT", 0);
            // Buttons track1 to track6 open these scenes in order, and ToMenu returns to the
            // garage.
            Assert.StartsWith("[scene " + tracks[i] + "]", Do("Tracks track" + (i + 1)));
            Assert.Equal(1, PlayerPrefs.GetInt("MULT"));
            Assert.StartsWith("[scene Garage_scene]", Do("SpawnPoint ToMenu"));
        }
    }

    [Fact]
    public void TheCurrentCarSpawnsAndTheCameraFollowsIt()
    {
        Launch();
        Do("Tracks track1");
        Assert.Equal("AE86(Clone)", Ask("Camera playerCar"));
        // The current car spawns at the track's spawn point, (12, 0, -40).
        Assert.Equal("(12.00, 0.00, -40.00)", Ask("AE86(Clone) position"));
        Assert.Contains("[scene Garage_scene]", Do("SpawnPoint ToMenu"));
    }

    [Fact]
    public void RReloadsTheTrack()
    {
        Launch();
        Do("Tracks track2", "AE86(Clone) position 50 0 50");
        // Releasing R reloads the active track, which puts the moved car back at the spawn point.
        Assert.StartsWith("[scene Mountains]", Do("key R"));
        Assert.Equal("(12.00, 0.00, -40.00)", Ask("AE86(Clone) position"));
    }

    [Fact]
    public void TheParticlesFollowTheCarsSpeed()
    {
        Launch();
        Do("Tracks track4", "AE86(Clone) speed 72");
        // A speed of 72 gives a simulation speed of 3, and a speed of 12 gives 1.
        Assert.Equal("Particles simulation speed 3", Shown("Particles"));
        Do("AE86(Clone) speed 12");
        Assert.Equal("Particles simulation speed 1", Shown("Particles"));
    }

    [Fact]
    public void CalipersFollowTheWheelsAndTheFrontOnesSteer()
    {
        Launch();
        // Front calipers turn about y by the car's caliper angle, rear ones stay at identity, and
        // each caliper takes its wheel's world position.
        Do("Tracks track5", "AE86(Clone) caliperRotationAngle 20", "FL localPosition -1 0.5 1.5");
        Assert.Equal(Quaternion.Euler(0, 20, 0).ToString(), Ask("FR_caliper localRotation"));
        Assert.Equal(Quaternion.identity.ToString(), Ask("RL_caliper localRotation"));
        Assert.Equal(Ask("FL position"), Ask("FL_caliper position"));
    }

    [Fact]
    public void BrakeZonesAreDrawnAsTranslucentRedCubes()
    {
        Launch();
        Do("Tracks track6");
        string drawn = Do("BrakeZones OnDrawGizmos");
        // Each brake zone is drawn at its own place and size, in red at alpha 0.25.
        Assert.Contains("Gizmo cube at (0.00, 0.00, 120.00) size (12.00, 2.00, 8.00) RGBA(1.000, 0.000, 0.000, 0.250)", drawn);
        Assert.Contains("Gizmo cube at (30.00, 0.00, 160.00) size (10.00, 2.00, 5.00) RGBA(1.000, 0.000, 0.000, 0.250)", drawn);
    }

    [Fact]
    public void MenuButtonsAreTinted()
    {
        Launch();
        // Select tints the menu button orange and Deselect returns it to white.
        Do("PartsButton Select");
        Assert.Equal("PartsButton " + selected, Shown("PartsButton"));
        Do("PartsButton Deselect");
        Assert.Equal("PartsButton RGBA(1.000, 1.000, 1.000, 1.000)", Shown("PartsButton"));
    }

    [Fact]
    public void TheSaveDataKeepsMoneyCarsAndTheCurrentCar()
    {
        Launch();
        // The money runs 25000 + 500 - 1500 = 24000. GS, once added, has a default body paint of
        // 5.5.5.
        Do("PlayerValues earnMoney 500", "PlayerValues spendMoney 1500", "PlayerValues addCar GS", "PlayerValues setCurrentCar GS");
        Assert.Equal("24000", Ask("PlayerValues playerMoney"));
        Assert.Equal("True", Ask("PlayerValues isCarBought GS"));
        Assert.Equal("GS", Ask("PlayerValues getValue CURRENTCAR"));
        Assert.Equal("5.5.5", Ask("PlayerValues paintInDataSet GS BODYCOLOR"));
        // The current car is kept in the save data rather than under its own pref key, yet a
        // relaunch still spawns GS.
        Assert.False(PlayerPrefs.HasKey("CURRENTCAR"));
        Launch();
        Assert.Contains("GS(Clone)", Do("show"));
    }
}
