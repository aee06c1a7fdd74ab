/*
 * Checks the rules for save data and for the colour picker by calling PlayerValues and ColorPicker
 * directly, with no scene. Each test reads back what its own calls stored.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The rules the jobs rest on that need no scene: the save data and the picker's colour.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so PlayerPrefs is reopened on this path before
    /// every test.
    /// </summary>
    public RuleTests()
    {
        PlayerPrefs.Open(System.IO.Path.GetTempPath() + "no such prefs file");
    }

    [Fact]
    public void ANewCarGetsItsDataOnceAndKeepsItAfter()
    {
        PlayerValues.addCarData("RX7");
        Assert.Equal("0", PlayerValues.getValue("RX7_ISBOUGHT"));
        Assert.Equal(100, PlayerValues.elementInDataSet("RX7", "TURBOPSI"));
        Assert.Equal("95.95.95", PlayerValues.paintInDataSet("RX7", "RIMSCOLOR"));
        PlayerValues.replaceElementInDataSet("RX7", "TURBOPSI", "60");
        PlayerValues.addCar("RX7");
        // Calling addCarData again on the same car must keep the tuned TURBOPSI of 60 and not
        // restore the default of 100.
        PlayerValues.addCarData("RX7");
        Assert.Equal(60, PlayerValues.elementInDataSet("RX7", "TURBOPSI"));
        Assert.True(PlayerValues.isCarBought("RX7"));
    }

    [Fact]
    public void VisualUpdateAndAddTurboTouchOnlyWhatTheyShould()
    {
        // Every listed car gets its data first, so that visualUpdate and addTurbo find the entries
        // they read.
        foreach (string car in new[] { "AE86", "240SX", "FRLD", "E36", "EVO", "WRX", "S15", "RX7", "GT86", "SPR", "M1", "G35", "CLA45", "FRS", "Z370", "R34", "GS", "SXT", "R35", "RWB" })
            PlayerValues.addCarData(car);
        PlayerValues.addCar("AE86");
        PlayerValues.replaceElementInDataSet("AE86", "BODYCOLOR", "5.5.5");
        PlayerValues.replaceElementInDataSet("240SX", "BRAKEBIAS", "40");
        PlayerValues.replaceElementInDataSet("RX7", "TURBO", "2");
        PlayerValues.replaceElementInDataSet("RX7", "TURBOMAX", "3");
        // The asserts expect the bought AE86 to keep 5.5.5, the unbought 240SX to get 0.12.13 back
        // with its brake bias left alone, and RX7's tuned TURBO kept.
        PlayerValues.visualUpdate();
        PlayerValues.addTurbo();
        Assert.Equal("5.5.5", PlayerValues.paintInDataSet("AE86", "BODYCOLOR"));
        Assert.Equal("0.12.13", PlayerValues.paintInDataSet("240SX", "BODYCOLOR"));
        Assert.Equal(40, PlayerValues.elementInDataSet("240SX", "BRAKEBIAS"));
        Assert.Equal(2, PlayerValues.elementInDataSet("RX7", "TURBO"));
        Assert.Equal(3, PlayerValues.elementInDataSet("CLA45", "TURBOMAX"));
        Assert.Equal(0, PlayerValues.elementInDataSet("AE86", "TURBO"));
    }

    [Fact]
    public void MoneyIsSpentAndEarnedWithNoFloor()
    {
        PlayerValues.setValue("PLAYERMONEY", "100");
        PlayerValues.spendMoney(30);
        PlayerValues.earnMoney(5);
        Assert.Equal(75, PlayerValues.playerMoney());
        // Spending 100 from 75 gives 75 - 100 = -25, because nothing stops the balance going below
        // zero.
        PlayerValues.spendMoney(100);
        Assert.Equal(-25, PlayerValues.playerMoney());
    }

    [Fact]
    public void ASavedPaintComesBackUnchangedAndAPointGivesItsColour()
    {
        var picker = new GameObject("Picker").AddComponent<ColorPicker>();
        picker.hueSlider = picker.gameObject.AddComponent<Slider>();
        picker.boxSlider = picker.gameObject.AddComponent<SVBoxSlider>();
        picker.boxSlider.picker = picker;
        // RGBChanged and UpdateScroller must both run so that the sliders follow the string.
        // Reading it back must then give the same 0.46.93.
        picker.setColor("0.46.93");
        picker.RGBChanged();
        picker.UpdateScroller();
        Assert.Equal("0.46.93", picker.getRGB());
        Assert.Equal(210.4f / 360, picker.hueSlider.value, 3);
        Assert.Equal(0.93f, picker.boxSlider.value, 2);
        // A point on the right edge at the top keeps the hue and gives 0.49.100. A point on the
        // left edge at half height gives the grey 50.50.50.
        picker.boxSlider.SetPoint(1, 1);
        Assert.Equal("0.49.100", picker.getRGB());
        picker.boxSlider.SetPoint(0, 0.5f);
        Assert.Equal("50.50.50", picker.getRGB());
    }
}
