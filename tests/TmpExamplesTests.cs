/*
 * Drives the text examples scene: typed input is filtered and formatted, the dropdown sample
 * reports an error until its placeholder dropdown has a value, and a rotator turns over time.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class TmpExamplesTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from a freshly opened scene.
    /// </summary>
    public TmpExamplesTests() => Table.Open("TMP Examples");

    [Fact]
    public void PhoneNumberIsFormattedAsDigitsArriveAndOtherKeysAreDropped()
    {
        InputField phone = GameObject.Find("Phone").GetComponent<InputField>();
        phone.Type("555x1234567");
        // The x is dropped, and the ten digits that remain are grouped as area code, then three
        // digits, then four.
        Assert.Equal("(555) 123-4567", phone.text);
    }

    [Fact]
    public void DigitFieldKeepsDigitsOnly()
    {
        InputField digits = GameObject.Find("Digits").GetComponent<InputField>();
        digits.Type("4a2-");
        Assert.Equal("42", digits.text);
    }

    [Fact]
    public void DropdownSampleShowsBothValuesOnlyOnceThePlaceholderHasASelection()
    {
        Table.Click("Submit");
        Assert.Contains("Selection: Error: Please make a selection", Game.Screen());
        // Setting the value in code stands in for choosing an entry in the dropdown.
        GameObject.Find("DropdownWithPlaceholder").GetComponent<TMP_Dropdown>().value = 2;
        Table.Click("Submit");
        Assert.Equal("Selected values:\n0 - 2", GameObject.Find("Selection").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void SimpleRotateTurnsBySpeedTimesElapsedTime()
    {
        Transform rotator = GameObject.Find("Rotator").transform;
        float before = rotator.eulerAngles.y;
        Game.Wait(2);
        // A turn of 180 degrees in 2 s means 90 degrees per second; the comparison is exact to
        // three decimal places.
        Assert.Equal(before + 180, rotator.eulerAngles.y, 3);
    }
}
