/*
 * Controls a toy shop scene: it cycles a monkey's cap and stick sprites, returns dragged bears to
 * their slots, and plays or toggles toy animations on clicks. The first ToyShop to start becomes
 * the static _instance used by other scripts. Init finds which bigCaps sprite is showing, and the
 * left and right buttons cycle from there, keeping three sprite arrays in step through one shared
 * index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ToyShop : MonoBehaviour
{

    [Header("Monkey Items")]
    public Sprite[] bigCaps;
    public Sprite[] smallCap;
    public Sprite[] handStick;

    public Image _bigCap;
    public Image _smallCap;
    public Image _stick;
    /// <summary>
    /// Shared index into bigCaps, smallCap and handStick, so the three arrays need the same order,
    /// and smallCap and handStick need at least as many entries as bigCaps.
    /// </summary>
    private int capActiveNum;
    public Transform[] bearPosition;

    [Header("Others")]
    public Animator lightBulbs;
    public Animation horse1;
    public Animation horse2;
    public Animation rocket;
    public Animation shark;
    public Animation hippo;
    public Animation chicken;
    public Animation robot;

    public Animation spaceShip;
    public Button robotButton;

    public static ToyShop _instance;

    private int tempState;
    // Use this for initialization
    void Start()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        Init();
    }

    private void Init()
    {
        for(int i = 0; i < bigCaps.Length; i++)
        {
            // With no break, the last match wins if a sprite repeats; with no match, capActiveNum
            // stays 0.
            if(_bigCap.sprite == bigCaps[i])
            {
                capActiveNum = i;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    // Monkey Head Selection
    public void LeftBtnClicked()
    {
        SoundManager.Instance.playClick();
        // Decrements with wrap: at index 0 with four caps it goes to 3.
        if(capActiveNum > 0)
        {
            capActiveNum--;
        }
        else
        {
            capActiveNum = bigCaps.Length - 1;
        }
        _bigCap.sprite = bigCaps[capActiveNum];
        _smallCap.sprite = smallCap[capActiveNum];
        _stick.sprite = handStick[capActiveNum];
    }

    public void RightBtnClicked()
    {
        SoundManager.Instance.playClick();
        // Increments with wrap: at the last index it returns to 0.
        if(capActiveNum < (bigCaps.Length - 1))
        {
            capActiveNum++;
        }
        else
        {
            capActiveNum = 0;
        }
        _bigCap.sprite = bigCaps[capActiveNum];
        _smallCap.sprite = smallCap[capActiveNum];
        _stick.sprite = handStick[capActiveNum];
    }

    // Bears Handle
    public void SendBearBackToItsPosition(GameObject other)
    {
        // The slot is chosen by the bear's sprite name, not by its GameObject name.
        string _name = other.GetComponent<Image>().sprite.name;
        DragAndDropCaltalia.Instance.draggedObject = null;
        // Gravity and velocity are zeroed so the bear stays where it is placed.
        other.GetComponent<Rigidbody2D>().gravityScale = 0;
        other.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        switch (_name)
        {
            case "teddy1":
                // Uses world position, so the bear lands on the slot's Transform wherever that
                // slot sits in the hierarchy.
                other.transform.position = bearPosition[0].position;
                break;
            case "teddy2":
                other.transform.position = bearPosition[1].position;
                break;
            case "teddy3":
                other.transform.position = bearPosition[2].position;
                break;
            default:
                // Any other sprite name leaves the bear where it is, still frozen.
                print("Name Not Match");
                break;
        }
    }

    //Horse Handle
    public void Horse1Clicked()
    {
        // Each click toggles: a playing animation stops, and an idle one plays along with its
        // sound.
        if (horse1.isPlaying)
        {
            horse1.Stop();
        }
        else
        {
            SoundManager.Instance.PlayObjectsSounds(26);
            horse1.Play();
        }
    }

    public void Horse2Clicked()
    {
        if (horse2.isPlaying)
        {
            horse2.Stop();
        }
        else
        {
            SoundManager.Instance.PlayObjectsSounds(26);
            horse2.Play();
        }
    }

    public void SpaceShipClicked()
    {
        spaceShip.Play();

    }

    public void RocketClicked()
    {
        // tempState goes 0, 1, 2, 0, so clicks cycle RocketUp, RocketLight, RocketRigth and then
        // RocketUp again.
        if (tempState == 1)
        {
            rocket.clip = rocket.GetClip("RocketLight");

        }
        else if (tempState == 2)
        {
            rocket.clip = rocket.GetClip("RocketRigth");

        }
        else if (tempState == 0)
        {
            rocket.clip = rocket.GetClip("RocketUp");
        }
        rocket.Play();

        if (tempState < 2)
        {
            tempState++;

        }
        else
        {
            tempState = 0;
        }
    }

    public void SharkClicked()
    {
        SoundManager.Instance.playParticleSound();
        // The sound plays on both starting and stopping clicks, while the horses play theirs only
        // when they start.
        if (shark.isPlaying)
        {
            shark.Stop();
        }
        else
        {
            shark.Play();
        }
    }

    public void HippoClicked()
    {
        SoundManager.Instance.playParticleSound();
        if (hippo.isPlaying)
        {
            hippo.Stop();
        }
        else
        {
            hippo.Play();
        }
    }

    // LightBulb Handle

    public void lightBulbClicked()
    {
        SoundManager.Instance.playClick();
        if (lightBulbs.enabled)
        {
            lightBulbs.enabled = false;
        }
        else
        {
            lightBulbs.enabled = true;
        }
    }

    // Robot
    public void RobotClicked()
    {
        robot.Play();
        // The button stays disabled for two seconds, so clicks in that time do not restart the
        // robot animation.
        robotButton.enabled = false;
        Invoke("ActivateRobotButton", 2f);
    }

    private void ActivateRobotButton()
    {
        robotButton.enabled = true;
    }

    public void HenClicked()
    {
        chicken.Play();
    }

}
