using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TmpExamplesTests
{
    /// <summary>Loads a scene as the engine does; its objects have not started until the next frame.</summary>
    public static void Open(string scene)
    {
        Game.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    [Fact]
    public void PhoneNumberIsFormattedAsDigitsArriveAndOtherKeysAreDropped()
    {
        Open("TMP Examples");
        InputField phone = GameObject.Find("Phone").GetComponent<InputField>();
        phone.Type("555x1234567");
        Assert.Equal("(555) 123-4567", phone.text);
    }
}
