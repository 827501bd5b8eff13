// The start: a console host that does the engine's part on the stand-in of stubs/. It builds the
// scene in code, as a scene file would hold it, with blank placeholder sprites and clips, runs the
// frame loop and reads commands, one a line:
//   <object> <Message> [<other>]   sends the message as the engine would (a number is passed as is)
//   wait <seconds>                 runs frames
//   show <object>                  prints the object's state
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds no state of its own: BuildScene fills PlayerLoop.objects, and Command and Find look up and
/// drive objects in that same shared list, so BuildScene must run before any command.
/// </summary>
public static class Host
{
    static void Main(string[] args)
    {
        BuildScene(args.Length > 0 ? args[0] : "1.Main");
        string line;
        // Reads until standard input ends, so piping in a file of commands runs them all and then
        // exits.
        while ((line = Console.ReadLine()) != null)
        {
            // As the engine does, a script's exception is logged and the frames go on.
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                // SendMessage reaches the scripts through reflection, which wraps whatever a
                // script throws in a TargetInvocationException. Printing the inner exception shows
                // the script's own error. Errors from the host itself, such as a bad number after
                // wait, have no inner exception and print as they are.
                Console.WriteLine(e.InnerException ?? e);
            }
        }
    }

    public static void BuildScene(string sceneName)
    {
        // Loading first empties any earlier scene and resets Time.time to zero. A second
        // BuildScene therefore starts from a blank scene instead of adding duplicates that Find
        // would then prefer.
        SceneManager.LoadScene(sceneName);

        GameObject sound = Make("SoundManager", null);
        // AddComponent runs Awake at once, so SoundManager.Instance is set here, but the fields
        // below are filled only after Awake. Scripts can rely on them from Start, which runs in
        // the frame stepped at the end.
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.audioSource = sound.AddComponent<AudioSource>();
        // This makes 44 clips named Sound0 to Sound43 for PlayObjectsSounds and ten named Number1
        // to Number10, so numbers[0] speaks 1. It also makes 26 clips named A to Z.
        soundManager.objectsSounds = Enumerable.Range(0, 44).Select(i => new AudioClip { name = "Sound" + i }).ToArray();
        soundManager.numbers = Enumerable.Range(1, 10).Select(i => new AudioClip { name = "Number" + i }).ToArray();
        soundManager.abc = Enumerable.Range(0, 26).Select(i => new AudioClip { name = ((char)('A' + i)).ToString() }).ToArray();
        soundManager.click = new AudioClip { name = "Click" };
        soundManager.particleSound = new AudioClip { name = "Particle" };

        GameObject itemParent = Make("ItemParent", null);
        DragAndDropCaltalia drag = Make("DragAndDrop", null).AddComponent<DragAndDropCaltalia>();
        drag.ItemParent = itemParent;
        // Each item is tagged by kind rather than by name: the three bears share the tag Bear,
        // dresses 1 to 4 get BoyDress, and dresses 5 to 11 get GirlDress.
        Item("Ball", "Ball", "ball", itemParent.transform);
        for (int i = 1; i <= 3; i++)
        {
            Item("Bear" + i, "Bear", "teddy" + i, itemParent.transform).transform.localPosition = new Vector3(100 * i, -200);
        }
        for (int i = 1; i <= 11; i++)
        {
            Item("Dress" + i, i <= 4 ? "BoyDress" : "GirlDress", "garment" + i, itemParent.transform);
        }
        Item("Toy", "surface", "toy", itemParent.transform);

        GameObject hoop = Make("Hoop", null, 300, 200);
        hoop.AddComponent<BasketBallColliderController>();
        Animated(hoop, "Dunk");
        Make("HoopBack", hoop.transform);
        Make("HoopFront", hoop.transform);

        ToyShop toyShop = Make("ToyShop", null).AddComponent<ToyShop>();
        toyShop.bigCaps = Blanks("cap1", "cap2", "cap3");
        toyShop.smallCap = Blanks("smallCap1", "smallCap2", "smallCap3");
        toyShop.handStick = Blanks("stick1", "stick2", "stick3");
        toyShop._bigCap = Picture(Make("BigCap", null), "cap1");
        toyShop._smallCap = Picture(Make("SmallCap", null), "smallCap1");
        toyShop._stick = Picture(Make("Stick", null), "stick1");
        // Three seats at local (-250, -100), (-200, -100) and (-150, -100), from -300 + 50 * i for
        // i = 1 to 3.
        toyShop.bearPosition = Enumerable.Range(1, 3).Select(i => Make("BearPosition" + i, null, -300 + 50 * i, -100).transform).ToArray();
        toyShop.lightBulbs = Make("LightBulbs", null).AddComponent<Animator>();
        toyShop.horse1 = Animated(Make("Horse1", null), "Horse1");
        toyShop.horse2 = Animated(Make("Horse2", null), "Horse2");
        toyShop.shark = Animated(Make("Shark", null), "Shark");
        toyShop.hippo = Animated(Make("Hippo", null), "Hippo");
        toyShop.chicken = Animated(Make("Chicken", null), "Chicken");
        toyShop.spaceShip = Animated(Make("SpaceShip", null), "SpaceShip");
        GameObject robot = Make("Robot", null);
        toyShop.robot = Animated(robot, "Robot");
        toyShop.robotButton = robot.AddComponent<Button>();
        // RocketUp becomes the default clip. The two clips added next are only registered, so they
        // are reached by name through GetClip.
        toyShop.rocket = Animated(Make("Rocket", null), "RocketUp");
        toyShop.rocket.AddClip(new AnimationClip(), "RocketLight");
        toyShop.rocket.AddClip(new AnimationClip(), "RocketRigth");

        GameObject monkey = Make("Monkey", null);
        Picture(monkey, "monkey");
        BigMonkeyColliderContoller monkeyCollider = monkey.AddComponent<BigMonkeyColliderContoller>();
        monkeyCollider.myHand = Picture(Make("MonkeyHand", monkey.transform), "hand0");
        monkeyCollider.hands = Blanks("hand1", "hand2", "hand3");

        // Each clickable shows its first sprite and keeps the second in Image2. The three below
        // instead get their sequences in ChangeSprites: number1 to number10, letterA to letterZ,
        // and three eyeball sprites.
        Clickable("WaterTap", "tapOff", "tapOn");
        Clickable("Umberalla1", "umbrellaClosed", "umbrellaOpen");
        Clickable("Cartoon", "cartoon1", "cartoon2");
        Clickable("Numbers", "number0", null).ChangeSprites = Enumerable.Range(1, 10).Select(i => Blank("number" + i)).ToArray();
        Clickable("Abc", "letter", null).ChangeSprites = Enumerable.Range(0, 26).Select(i => Blank("letter" + (char)('A' + i))).ToArray();
        Clickable("EyeBall", "eyeBall0", null).ChangeSprites = Blanks("eyeBall1", "eyeBall2", "eyeBall3");

        Cup("Glass", "glass");
        CoffeeMachine coffeeMachine = Make("CoffeeMachine", null).AddComponent<CoffeeMachine>();
        coffeeMachine.gameObject.AddComponent<Button>();
        coffeeMachine.coffeeLayer = Picture(Make("CoffeeLayer", coffeeMachine.transform), "coffee");
        // The coffee layer starts hidden under the machine.
        coffeeMachine.coffeeLayer.enabled = false;
        Cup("Cup", "cup");

        EyeCloseEffect eyes = Make("Eyes", null).AddComponent<EyeCloseEffect>();
        eyes.open = Picture(Make("EyesOpen", eyes.transform), "eyesOpen");
        eyes.close = Picture(Make("EyesClosed", eyes.transform), "eyesClosed");
        eyes.close.enabled = false;
        EyeCloseEffect singleEyes = Make("SingleEyes", null).AddComponent<EyeCloseEffect>();
        singleEyes.singleCloseImage = Picture(Make("EyeLid", singleEyes.transform), "eyeLid");

        GameObject machine = Make("ClawMachine", null);
        // The handle sits at (0, 150) in the machine and carries the hand at (0, -60) below it.
        // Positions here are translation only, so moving the handle carries the hand with it.
        GameObject handle = Make("Handle", machine.transform, 0, 150);
        Animated(handle, "HandDown");
        GameObject hand = Make("Hand", handle.transform, 0, -60);
        hand.AddComponent<JarMachineColliderHandler>();
        BoxCollider2D handCollider = hand.AddComponent<BoxCollider2D>();
        // The hand's collider starts disabled. It is the one collider that both button controllers
        // receive, so a change made through either controller shows on the same collider.
        handCollider.enabled = false;
        GameObject downBtn = Make("DownBtn", machine.transform);
        GameObject jarLeft = Make("JarLeft", machine.transform);
        GameObject jarRight = Make("JarRight", machine.transform);
        GameObject itemContainer = Make("ItemContainer", machine.transform, 0, -250);
        foreach (string button in new[] { "LeftBtn", "RightBtn" })
        {
            ToyPickerMachineControllers controllers = Make(button, machine.transform).AddComponent<ToyPickerMachineControllers>();
            controllers.handle = handle.transform;
            controllers.downBtn = downBtn;
            controllers.jarLeft = jarLeft;
            controllers.jarRight = jarRight;
            controllers.itemContainer = itemContainer;
            controllers.handCollider = handCollider;
            controllers.movingSpeed = 100;
        }
        GameObject mask = Make("Mask", machine.transform, 150, -200);
        mask.AddComponent<JarMachineColliderHandler>();
        mask.AddComponent<BoxCollider2D>();

        GameObject box = Make("MagicBox", null);
        MagicBoxController magicBox = box.AddComponent<MagicBoxController>();
        magicBox.boxBtn = box.AddComponent<Button>();
        magicBox.boxBtn2 = Make("BoxBtn2", box.transform).AddComponent<Button>();
        magicBox.boxLid = Picture(Make("BoxLid", box.transform), "lid");
        magicBox.joker1 = Make("Joker1", box.transform);
        magicBox.joker2 = Make("Joker2", box.transform);
        magicBox.joker1.SetActive(false);
        magicBox.joker2.SetActive(false);

        GameObject character = Make("MainMenuCharacter", null);
        Picture(character, "smile");
        character.AddComponent<MainMenuCharacterExpresion>().expression = Blanks("smile", "laugh", "wink");

        GameObject car = Make("Car", null);
        MoveLeftRight carMove = car.AddComponent<MoveLeftRight>();
        carMove.Left_X_Pos = -300;
        carMove.Right_X_Pos = 300;
        carMove.tempScale = car.transform.localScale.x;
        carMove.tyre1 = Make("Tyre1", car.transform, -40, -20);
        carMove.tyre2 = Make("Tyre2", car.transform, 40, -20);
        carMove.Smoke = Make("Smoke", car.transform).AddComponent<ParticleSystem>();
        carMove.carHorn = car.AddComponent<AudioSource>();
        carMove.carHorn.clip = new AudioClip { name = "Horn" };

        // The folding dresses are prefabs: they stay off the live scene under an inactive root.
        GameObject prefabs = Make("Prefabs", null);
        prefabs.SetActive(false);
        // FoldedDress1 to FoldedDress11 mirror the dress tags: 1 to 4 are BoyDress and 5 to 11 are
        // GirlDress. Under the inactive root they get no frames and FindObjectOfType skips them,
        // but Find still reaches them by name.
        GameObject[] foldingDresses = Enumerable.Range(1, 11).Select(i => Item("FoldedDress" + i, i <= 4 ? "BoyDress" : "GirlDress", "folded" + i, prefabs.transform)).ToArray();
        // Stand sprites are named after the garment that PlayerDressController puts at each index.
        Sprite[] dressCollection = Blanks("Dress1", "", "Dress2", "Dress3", "Dress4", "", "Dress9", "Dress8", "Dress7", "Dress6", "Dress5", "", "Dress11", "Dress10");
        // The boy starts in dressCollection[0], Dress1, and the girl in dressCollection[10],
        // Dress5. Both stand images share those very Sprite objects with the array.
        Player("Boy", dressCollection[0], dressCollection, foldingDresses);
        Player("Girl", dressCollection[10], dressCollection, foldingDresses);

        Make("Reception", null, 0, -400).AddComponent<ReciptionMoveUp>();
        ShoppingMall1 mall = Make("ShoppingMall", null).AddComponent<ShoppingMall1>();
        mall.cashMachineBtn = Make("CashMachine", mall.transform).AddComponent<Button>();
        mall.cashMachineBtn.enabled = false;

        // The first frame runs the scripts' Start.
        PlayerLoop.Step();
    }

    /// <summary>
    /// Parents without keeping world position, so x and y are offsets from the parent. A null
    /// parent makes a root object, where local and world positions match.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    static Sprite[] Blanks(params string[] names)
    {
        return names.Select(Blank).ToArray();
    }

    /// <summary>
    /// Adds an Image showing a new blank sprite of that name. A null name still gives a Sprite
    /// object, not a null sprite.
    /// </summary>
    static Image Picture(GameObject go, string sprite)
    {
        Image image = go.AddComponent<Image>();
        image.sprite = Blank(sprite);
        return image;
    }

    /// <summary>
    /// Registers one clip under the given name and makes it the default. Show prints that name once
    /// Play is called and reports stopped until then.
    /// </summary>
    static Animation Animated(GameObject go, string clip)
    {
        Animation animation = go.AddComponent<Animation>();
        animation.AddClip(new AnimationClip(), clip);
        animation.clip = animation.GetClip(clip);
        return animation;
    }

    /// <summary>
    /// Every item carries an Image, a BoxCollider2D and a Rigidbody2D. The collider is what Command
    /// hands over when the item is named as the other side of OnTriggerEnter2D.
    /// </summary>
    static GameObject Item(string name, string tag, string sprite, Transform parent)
    {
        GameObject item = Make(name, parent);
        item.tag = tag;
        Picture(item, sprite);
        item.AddComponent<BoxCollider2D>();
        item.AddComponent<Rigidbody2D>();
        return item;
    }

    static ChangeSpritesOnClick Clickable(string name, string image1, string image2)
    {
        GameObject go = Make(name, null);
        ChangeSpritesOnClick clickable = go.AddComponent<ChangeSpritesOnClick>();
        // Image1 is the very sprite the Image shows, not a second blank of the same name.
        clickable.MyImage = Picture(go, image1);
        clickable.Image1 = clickable.MyImage.sprite;
        // With image2 null, Image2 is still a Sprite, one whose name is null.
        clickable.Image2 = Blank(image2);
        // Stays an empty array unless the caller replaces it, as Numbers, Abc and EyeBall do.
        clickable.ChangeSprites = new Sprite[0];
        return clickable;
    }

    static void Cup(string name, string sprite)
    {
        GameObject go = Make(name, null);
        CoffeeCups_WaterGlass cup = go.AddComponent<CoffeeCups_WaterGlass>();
        cup.empty = Picture(go, sprite + "Empty").sprite;
        cup.full = Blank(sprite + "Full");
        go.AddComponent<BoxCollider2D>();
    }

    static void Player(string name, Sprite wearing, Sprite[] dressCollection, GameObject[] foldingDresses)
    {
        GameObject player = Make(name, null);
        player.tag = name;
        // PlayerSittingController goes on first, so it is already on the player when
        // PlayerDressController's Awake runs at the next line.
        player.AddComponent<PlayerSittingController>();
        PlayerDressController dress = player.AddComponent<PlayerDressController>();
        dress.dressCollection = dressCollection;
        dress.sitDressCollection = Enumerable.Range(0, 9).Select(i => Blank(name + "Sit" + i)).ToArray();
        dress.foldingDressPrefabs = foldingDresses;
        // The Image is made with a null-named sprite, which is replaced at once by the sprite the
        // player starts in.
        dress.standDress = Picture(Make(name + "StandDress", player.transform), null);
        dress.standDress.sprite = wearing;
        dress.SitDress = Picture(Make(name + "SitDress", player.transform), name + "Sit");
    }

    // The newest live object of that name, active or not.
    public static GameObject Find(string name)
    {
        // LastOrDefault makes later objects win. A clone's children keep their own names, so once
        // a clone exists, Find of such a name returns the child in the newest clone rather than
        // the one in the original.
        return PlayerLoop.objects.LastOrDefault(o => o.name == name);
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait")
        {
            // wait 1 runs Math.Round(1 / 0.02) = 50 frames, and wait 0.5 runs 25.
            PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            return;
        }
        // A lone word, wait included, prints the usage line.
        if (words.Length < 2)
        {
            Console.WriteLine("Commands: <object> <Message> [<other>], wait <seconds>, show <object>");
            return;
        }
        GameObject target = Find(words[words[0] == "show" ? 1 : 0]);
        object argument = null;
        if (words.Length > 2)
        {
            // A third word that parses as an integer is passed as an int, so an object named by
            // digits alone cannot be given here. Any other word must name a live object.
            argument = int.TryParse(words[2], out int number) ? number : Find(words[2]);
        }
        if (target == null || (words.Length > 2 && argument == null))
        {
            Console.WriteLine("Not in the scene: " + line);
        }
        else if (words[0] == "show")
        {
            Show(target);
        }
        else
        {
            // The engine passes these two messages a Collider2D and a Collision2D, so the named
            // object is wrapped to match. A number there fails the cast, and Main prints the
            // InvalidCastException. An object without a collider turns the argument to null, so
            // only a parameterless OnTriggerEnter2D would run.
            if (words[1] == "OnTriggerEnter2D")
            {
                argument = ((GameObject)argument).GetComponent<Collider2D>();
            }
            else if (words[1] == "OnCollisionEnter2D")
            {
                argument = new Collision2D((GameObject)argument);
            }
            target.SendMessage(words[1], argument);
            // One frame runs after every message. In it, a Destroy the handler asked for takes
            // effect and an Invoke with delay 0 runs, so a Show right after sees the result.
            // Longer delays need wait.
            PlayerLoop.Step();
        }
    }

    /// <summary>
    /// Prints one line. For Ball right after BuildScene it reads: Ball: active True, parent
    /// ItemParent, local (0, 0, 0), scale (1, 1, 1), rotation (0, 0, 0), image ball on, collider
    /// on.
    /// </summary>
    static void Show(GameObject target)
    {
        Transform transform = target.transform;
        string state = target.name + ": active " + target.activeInHierarchy + ", parent " + (transform.parent ? transform.parent.name : "none")
            + ", local " + transform.localPosition + ", scale " + transform.localScale + ", rotation " + transform.localEulerAngles;
        // Only the first component of each kind is shown, as GetComponent returns the first match.
        Image image = target.GetComponent<Image>();
        Button button = target.GetComponent<Button>();
        Collider2D collider = target.GetComponent<Collider2D>();
        Animation animation = target.GetComponent<Animation>();
        Animator animator = target.GetComponent<Animator>();
        ParticleSystem particles = target.GetComponent<ParticleSystem>();
        AudioSource audio = target.GetComponent<AudioSource>();
        if (image)
        {
            state += ", image " + image.sprite?.name + On(image.enabled);
        }
        if (button)
        {
            state += ", button" + On(button.enabled);
        }
        if (collider)
        {
            state += ", collider" + On(collider.enabled);
        }
        if (animation)
        {
            // An Animation shows its default clip's name only while playing, and Play and Stop
            // just flip that flag.
            state += ", animation " + (animation.isPlaying ? animation.clip.name : "stopped");
        }
        if (animator)
        {
            state += ", animator" + On(animator.enabled);
        }
        if (particles)
        {
            state += ", particles" + On(particles.isPlaying);
        }
        if (audio)
        {
            // When no clip is set, nothing is printed before on or off.
            state += ", audio " + audio.clip?.name + On(audio.isPlaying);
        }
        Console.WriteLine(state);
    }

    static string On(bool on)
    {
        return on ? " on" : " off";
    }
}
