/*
 * Tests for the game scripts that build a scene through Host and drive it with text commands, each
 * naming an object and a method with an optional argument, or "wait" with seconds. After each step
 * they check sprite names, parents, positions, enabled flags, animations and the clip SoundManager
 * is playing. xUnit constructs the class once per fact, so the constructor gives each test a fresh
 * "Test" scene unless the test builds another one. The first group checks what each script does;
 * the second checks wrap-around, unmatched names, limits and one-item rules.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep statics (ToyShop._instance, the singletons), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Runs before every fact, so no test sees objects that an earlier test moved, renamed or
    /// destroyed.
    /// </summary>
    public GameTests()
    {
        Host.BuildScene("Test");
    }

    static GameObject Find(string name)
    {
        return Host.Find(name);
    }

    /// <summary>
    /// Commands run in the order given, so a "wait" placed after an action lets that action's timed
    /// effects happen before the next assertion.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Command(command);
        }
    }

    static string SpriteOf(string name)
    {
        return Find(name).GetComponent<Image>().sprite.name;
    }

    static Animation AnimationOf(string name)
    {
        return Find(name).GetComponent<Animation>();
    }

    static string Playing()
    {
        AudioSource audio = SoundManager.Instance.audioSource;
        // Returns null when nothing plays, so Assert.Null(Playing()) checks for silence and a clip
        // name checks which sound the last request started.
        return audio.isPlaying ? audio.clip.name : null;
    }

    // Runs frames until the condition holds, and returns how long that took.
    static float WaitFor(Func<bool> condition)
    {
        float start = Time.time;
        // Stops after 500 frames even if the condition never holds, so a broken script makes the
        // range assertion fail instead of hanging the run.
        for (int frame = 0; frame < 500 && !condition(); frame++)
        {
            PlayerLoop.Step();
        }
        return Time.time - start;
    }

    // What each script does, one test each.

    [Fact]
    public void HoopCatchesTheBallAndPutsANewOneBack()
    {
        GameObject ball = Find("Ball");
        DragAndDropCaltalia.Instance.draggedObject = ball;
        // Catching the ball must clear the dragged object, set gravity to 0 and make the ball the
        // hoop's second child (index 1).
        Run("Hoop OnTriggerEnter2D Ball");
        Assert.Null(DragAndDropCaltalia.Instance.draggedObject);
        Assert.Equal(0, ball.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Same(ball.transform, Find("Hoop").transform.GetChild(1));
        Assert.False(AnimationOf("Hoop").isPlaying);
        // The hoop animation is not playing right after the catch and must be playing 0.1 s later.
        Run("wait 0.1");
        Assert.True(AnimationOf("Hoop").isPlaying);
        Run("Hoop EnableBallCollider");
        GameObject newBall = Find("Ball");
        // Unity's overloaded == reports a destroyed object as null, while Assert.Null would only
        // see a live C# reference, so this checks that the caught ball was destroyed.
        Assert.True(ball == null);
        Assert.Same(DragAndDropCaltalia.Instance.ItemParent.transform, newBall.transform.parent);
        Assert.Equal(new Vector3(-592, 8), newBall.transform.localPosition);
        Assert.True(newBall.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void MonkeyShowsTheTeddyAndSendsItHome()
    {
        // Bear2 touching the monkey must give the teddy2 and hand2 sprites and move the bear to
        // BearPosition2's world position.
        Run("Monkey OnTriggerEnter2D Bear2");
        Assert.Equal("teddy2", SpriteOf("Monkey"));
        Assert.Equal("hand2", SpriteOf("MonkeyHand"));
        Assert.Equal(Find("BearPosition2").transform.position, Find("Bear2").transform.position);
    }

    [Fact]
    public void ClicksChangeSpritesAndAreHeard()
    {
        Run("WaterTap Clicked");
        Assert.Equal("tapOn", SpriteOf("WaterTap"));
        Assert.Equal("Click", Playing());
        Run("WaterTap Clicked");
        Assert.Equal("tapOff", SpriteOf("WaterTap"));
        Run("Numbers Clicked");
        Assert.Equal("number1", SpriteOf("Numbers"));
        Assert.Equal("Number1", Playing());
        Run("Abc Clicked");
        Assert.Equal("A", Playing());
        Run("Umberalla1 Clicked");
        Assert.Equal("Sound18", Playing());
        Assert.Equal(0.5f, Find("Cartoon").GetComponent<Image>().alphaHitTestMinimumThreshold);
    }

    [Fact]
    public void GlassFillsAndEmpties()
    {
        Run("WaterTap FillGlass");
        Assert.Equal("glassFull", SpriteOf("Glass"));
        Run("Glass ChangeSprite 2");
        Assert.Equal("glassEmpty", SpriteOf("Glass"));
    }

    [Fact]
    public void CoffeeMachinePoursThenFillsTheCupThatTouchedIt()
    {
        // Clicked before any cup has touched it, the machine leaves the cup empty even after 1 s;
        // only after the collision does a click pour and then fill.
        Run("CoffeeMachine CoffeeMachineClicked", "wait 1");
        Assert.Equal("cupEmpty", SpriteOf("Cup"));
        Run("CoffeeMachine OnCollisionEnter2D Cup", "CoffeeMachine CoffeeMachineClicked");
        Assert.Equal("Sound5", Playing());
        Assert.True(Find("CoffeeLayer").GetComponent<Image>().enabled);
        // While pouring, the machine's button is disabled, and it must come back enabled once the
        // cup reads cupFull a second later.
        Assert.False(Find("CoffeeMachine").GetComponent<Button>().enabled);
        Assert.Equal("cupEmpty", SpriteOf("Cup"));
        Run("wait 1");
        Assert.False(Find("CoffeeLayer").GetComponent<Image>().enabled);
        Assert.True(Find("CoffeeMachine").GetComponent<Button>().enabled);
        Assert.Equal("cupFull", SpriteOf("Cup"));
    }

    [Fact]
    public void EyesBlink()
    {
        Image closed = Find("EyesClosed").GetComponent<Image>();
        Image lid = Find("EyeLid").GetComponent<Image>();
        Assert.True(closed.enabled);
        Assert.False(lid.enabled);
        Run("wait 0.5");
        Assert.False(closed.enabled);
        Assert.True(Find("EyesOpen").GetComponent<Image>().enabled);
        Assert.InRange(WaitFor(() => lid.enabled), 0.65f, 1.05f);
    }

    [Fact]
    public void ClawMovesGrabsAndDrops()
    {
        Transform handle = Find("Handle").transform;
        Run("LeftBtn OnMouseDown", "wait 0.48");
        // The float is compared after rounding both values to 2 decimal places, so the handle must
        // stop at -50 within that precision.
        Assert.Equal(-50, handle.localPosition.x, 2);
        Assert.Equal("Sound43", Playing());
        // After release the handle stays at -50 through 0.2 s of waiting and the sound stops.
        Run("LeftBtn OnMouseUp", "wait 0.2");
        Assert.Equal(-50, handle.localPosition.x, 2);
        Assert.Null(Playing());
        Run("LeftBtn MoveHandleDown", "Hand OnTriggerEnter2D Toy");
        Assert.True(AnimationOf("Handle").isPlaying);
        Assert.Same(Find("Hand").transform, Find("Toy").transform.parent);
        // The drop must reparent the toy to ItemContainer and tilt JarRight within 0.3 s; two
        // seconds later the toy sits at y 180 and the jar and DownBtn are back at 0.
        Run("LeftBtn FinalBtnClicked", "wait 0.3");
        Assert.Same(Find("ItemContainer").transform, Find("Toy").transform.parent);
        Assert.True(Find("JarRight").transform.localEulerAngles.z > 20);
        Run("wait 2");
        Assert.Equal(180, Find("Toy").transform.localPosition.y, 2);
        Assert.Equal(0, Find("JarRight").transform.localEulerAngles.z, 2);
        Assert.Equal(0, Find("DownBtn").transform.localEulerAngles.x, 2);
    }

    [Fact]
    public void MaskBouncesTheItemBackOut()
    {
        Transform mask = Find("Mask").transform;
        Run("Mask OnTriggerEnter2D Toy");
        Assert.Same(mask, Find("Toy").transform.parent);
        Assert.False(mask.GetComponent<BoxCollider2D>().enabled);
        Run("wait 0.6");
        GameObject toy = Find("Toy");
        Assert.Equal("PickAbleItems", toy.tag);
        Assert.Same(DragAndDropCaltalia.Instance.ItemParent.transform, toy.transform.parent);
        // The toy must come back out under ItemParent, offset by (-5, -4) from the mask's world
        // position, with the mask collider on again.
        Assert.Equal(mask.position + new Vector3(-5, -4), toy.transform.position);
        Assert.True(mask.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void MagicBoxShowsTheJokersInTurn()
    {
        // The first click must show Joker1, hide the lid and disable BoxBtn2; after 2 s the box
        // resets, and the next click must show Joker2 with Joker1 hidden.
        Run("MagicBox BoxClicked");
        Assert.True(Find("Joker1").activeSelf);
        Assert.False(Find("BoxLid").GetComponent<Image>().enabled);
        Assert.False(Find("BoxBtn2").GetComponent<Button>().enabled);
        Assert.Equal("Particle", Playing());
        Run("wait 2");
        Assert.False(Find("Joker1").activeSelf);
        Assert.True(Find("BoxLid").GetComponent<Image>().enabled);
        Assert.True(Find("MagicBox").GetComponent<Button>().enabled);
        Run("MagicBox BoxClicked");
        Assert.True(Find("Joker2").activeSelf);
        Assert.False(Find("Joker1").activeSelf);
    }

    [Fact]
    public void MainMenuCharacterChangesExpressionOnARandomDelay()
    {
        Assert.Equal("smile", SpriteOf("MainMenuCharacter"));
        // The sprite starts as smile and must change within this window, ending on laugh.
        Assert.InRange(WaitFor(() => SpriteOf("MainMenuCharacter") != "smile"), 0.99f, 3.53f);
        Assert.Equal("laugh", SpriteOf("MainMenuCharacter"));
    }

    [Fact]
    public void CarDrivesByItselfInTheSelectionScene()
    {
        // In this scene the car moves by itself, while in "Test" it stays at x 0 until StartCar,
        // so here StartCar is expected to stop it and the smoke.
        Host.BuildScene("2.Selection");
        Transform car = Find("Car").transform;
        ParticleSystem smoke = Find("Smoke").GetComponent<ParticleSystem>();
        Assert.True(smoke.isPlaying);
        Run("wait 0.5");
        Assert.True(car.localPosition.x < -100);
        Assert.Equal(130, Find("Tyre1").transform.localEulerAngles.z, 2);
        Run("Car StartCar");
        float stopped = car.localPosition.x;
        Run("wait 0.5");
        Assert.Equal(stopped, car.localPosition.x);
        Assert.False(smoke.isPlaying);
        AudioSource horn = Find("Car").GetComponent<AudioSource>();
        Run("Car PlayCarHorn");
        Assert.True(horn.isPlaying);
        // A second horn request and the crab sound must leave the horn source still playing.
        Run("Car PlayCarHorn", "Car PlayCrabSound");
        Assert.True(horn.isPlaying);
    }

    [Fact]
    public void GarmentChangesTheOutfitAndFoldsTheOldOne()
    {
        // The chosen dress must set the standing and sitting sprites and hide its item, while the
        // previously worn dress comes back folded under ItemParent.
        Run("Boy ChangeDress Dress2");
        Assert.Equal("Dress2", SpriteOf("BoyStandDress"));
        Assert.Equal("BoySit1", SpriteOf("BoySitDress"));
        Assert.False(Find("Dress2").activeSelf);
        Assert.Equal("folded1", SpriteOf("Dress1"));
        Assert.Same(DragAndDropCaltalia.Instance.ItemParent.transform, Find("Dress1").transform.parent);
        Run("Girl ChangeDress Dress8");
        Assert.Equal("Dress8", SpriteOf("GirlStandDress"));
        Assert.Equal("GirlSit4", SpriteOf("GirlSitDress"));
        Assert.Equal("folded5", SpriteOf("Dress5"));
    }

    [Fact]
    public void ReceptionRisesThenTurnsOnTheCashMachineButton()
    {
        // At start the reception is at the origin with Sound21 playing and the cash machine button
        // off; within 1.1 s it must reach (0, 25) and turn the button on.
        Assert.Equal(Vector3.zero, Find("Reception").transform.localPosition);
        Assert.Equal("Sound21", Playing());
        Assert.False(Find("CashMachine").GetComponent<Button>().enabled);
        Run("wait 1.1");
        Assert.Equal(new Vector3(0, 25), Find("Reception").transform.localPosition);
        Assert.True(Find("CashMachine").GetComponent<Button>().enabled);
    }

    [Fact]
    public void CapsStepBothWaysAndWrap()
    {
        Func<string> caps = () => SpriteOf("BigCap") + " " + SpriteOf("SmallCap") + " " + SpriteOf("Stick");
        // Stepping from set 1: right gives 2, left twice gives 3 by wrapping below 1, and right
        // again gives 1 by wrapping past 3.
        Run("ToyShop RightBtnClicked");
        Assert.Equal("cap2 smallCap2 stick2", caps());
        Run("ToyShop LeftBtnClicked", "ToyShop LeftBtnClicked");
        Assert.Equal("cap3 smallCap3 stick3", caps());
        Run("ToyShop RightBtnClicked");
        Assert.Equal("cap1 smallCap1 stick1", caps());
    }

    [Fact]
    public void ToysPlayAndStop()
    {
        Run("ToyShop Horse1Clicked", "ToyShop Horse2Clicked");
        Assert.True(AnimationOf("Horse1").isPlaying && AnimationOf("Horse2").isPlaying);
        Assert.Equal("Sound26", Playing());
        // A second click on a toy stops its animation, and the clip heard is the one the last
        // click asked for.
        Run("ToyShop Horse1Clicked", "ToyShop SharkClicked", "ToyShop HippoClicked");
        Assert.False(AnimationOf("Horse1").isPlaying);
        Assert.True(AnimationOf("Shark").isPlaying && AnimationOf("Hippo").isPlaying);
        Assert.Equal("Particle", Playing());
        Run("ToyShop SharkClicked", "ToyShop RocketClicked", "ToyShop lightBulbClicked", "ToyShop SpaceShipClicked", "ToyShop HenClicked");
        Assert.False(AnimationOf("Shark").isPlaying);
        Assert.Equal("RocketUp", AnimationOf("Rocket").clip.name);
        Assert.True(AnimationOf("Rocket").isPlaying && AnimationOf("SpaceShip").isPlaying && AnimationOf("Chicken").isPlaying);
        Assert.False(Find("LightBulbs").GetComponent<Animator>().enabled);
        // The first bulb click disables the Animator and the second enables it again.
        Run("ToyShop lightBulbClicked", "ToyShop RobotClicked");
        Assert.True(Find("LightBulbs").GetComponent<Animator>().enabled);
        Assert.True(AnimationOf("Robot").isPlaying);
        // The robot button stays disabled while its animation plays and must be enabled again
        // after 2 s.
        Assert.False(Find("Robot").GetComponent<Button>().enabled);
        Run("wait 2");
        Assert.True(Find("Robot").GetComponent<Button>().enabled);
    }

    [Fact]
    public void SoundManagerPlaysEachObjectSoundTheScriptsAskFor()
    {
        // These are the object sound indices the other tests expect to hear; each index must play
        // the clip named "Sound" plus that number.
        foreach (int index in new[] { 5, 18, 21, 26, 43 })
        {
            SoundManager.Instance.PlayObjectsSounds(index);
            Assert.Equal("Sound" + index, Playing());
        }
        SoundManager.Instance.StopSound();
        Assert.Null(Playing());
    }

    // The rules those rest on.

    [Fact]
    public void SpriteListAndRocketClipsWrapAround()
    {
        // Four clicks over three sprites must return to the first one, and the rocket clips follow
        // the same three-step cycle.
        string[] sprites = Enumerable.Range(0, 4).Select(i => { Run("EyeBall Clicked"); return SpriteOf("EyeBall"); }).ToArray();
        Assert.Equal(new[] { "eyeBall1", "eyeBall2", "eyeBall3", "eyeBall1" }, sprites);
        string[] clips = Enumerable.Range(0, 4).Select(i => { Run("ToyShop RocketClicked"); return AnimationOf("Rocket").clip.name; }).ToArray();
        Assert.Equal(new[] { "RocketUp", "RocketLight", "RocketRigth", "RocketUp" }, clips);
    }

    [Fact]
    public void UnmatchedNamesChangeNothing()
    {
        GameObject bear = Find("Bear1");
        Vector3 before = bear.transform.position;
        // A teddy sprite with no matching position must leave the bear where it was, with gravity
        // scale 0.
        bear.GetComponent<Image>().sprite = new Sprite { name = "teddy9" };
        Run("Monkey OnTriggerEnter2D Bear1");
        Assert.Equal(before, bear.transform.position);
        Assert.Equal(0, bear.GetComponent<Rigidbody2D>().gravityScale);

        int items = DragAndDropCaltalia.Instance.ItemParent.transform.childCount;
        // After renaming, Dress12 has no matching outfit. After both commands the girl must still
        // wear Dress5, Dress12 must end inactive, and ItemParent must keep its child count, so no
        // folded garment comes back.
        Find("Dress6").name = "Dress12";
        Run("Girl ChangeDress Dress12", "Girl ChangeDress Dress2");
        Assert.Equal("Dress5", SpriteOf("GirlStandDress"));
        Assert.False(Find("Dress12").activeSelf);
        Assert.Equal(items, DragAndDropCaltalia.Instance.ItemParent.transform.childCount);
    }

    [Fact]
    public void ClawHandleStaysWithinItsLimits()
    {
        Transform handle = Find("Handle").transform;
        // Holding a button far longer than the travel needs must pin the handle near its limit:
        // between -122 and -120 going left, and between 120 and 122 going right.
        Run("LeftBtn OnMouseDown", "wait 3");
        Assert.InRange(handle.localPosition.x, -122f, -120f);
        Run("LeftBtn OnMouseUp", "RightBtn OnMouseDown", "wait 5");
        Assert.InRange(handle.localPosition.x, 120f, 122f);
    }

    [Fact]
    public void CarTurnsAtEachEnd()
    {
        Transform car = Find("Car").transform;
        Run("wait 0.5");
        Assert.Equal(0, car.localPosition.x);
        // After StartCar the car must flip its x scale at one end, move the other way, flip back
        // by the next end and stay within ±306.
        Run("Car StartCar", "wait 1.2");
        Assert.True(car.localScale.x < 0);
        float x = car.localPosition.x;
        Run("wait 0.1");
        Assert.True(car.localPosition.x > x);
        Run("wait 2");
        Assert.True(car.localScale.x > 0);
        Assert.InRange(car.localPosition.x, -306f, 306f);
    }

    [Fact]
    public void SlotTakesOneItemAtATime()
    {
        // With a toy already held, the hand collider must be off, so the ball touching the hand
        // afterwards leaves the hand with one child and the ball under ItemParent.
        Find("Ball").tag = "surface";
        Run("LeftBtn MoveHandleDown", "Hand OnTriggerEnter2D Toy");
        Assert.False(Find("Hand").GetComponent<BoxCollider2D>().enabled);
        Run("LeftBtn MoveHandleDown", "Hand OnTriggerEnter2D Ball");
        Assert.Equal(1, Find("Hand").transform.childCount);
        Assert.Same(DragAndDropCaltalia.Instance.ItemParent.transform, Find("Ball").transform.parent);
    }

    [Fact]
    public void ClicksAreSilentInThePetShopAbcScene()
    {
        Host.BuildScene("6.PetShopAbc");
        // Clears any sound the scene started, so the null check below shows that the tap and
        // eye-ball clicks add none, while Abc and the umbrella still play.
        SoundManager.Instance.StopSound();
        Run("WaterTap Clicked", "EyeBall Clicked");
        Assert.Null(Playing());
        Run("Abc Clicked");
        Assert.Equal("A", Playing());
        Run("Umberalla1 Clicked");
        Assert.Equal("Sound18", Playing());
    }
}
