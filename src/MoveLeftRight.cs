/*
 * Drives an object back and forth along local x between Left_X_Pos and Right_X_Pos while isStart
 * is on, spinning both tyres and flipping the x scale at each end to face the new direction.
 * StartCar toggles the motion and the smoke, and runs at Start in the "2.Selection" scene.
 * PlayCarHorn and PlayCrabSound toggle the carHorn audio.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoveLeftRight : MonoBehaviour
{

    public float Left_X_Pos;
    public float Right_X_Pos;
    public float MovingSpeed = 300f;
    /// <summary>
    /// Each turn negates tempScale and writes it as the new x scale, and the direction checks below
    /// read that sign.
    /// </summary>
    public float tempScale;
    public bool left = true;
    public GameObject tyre1;
    public GameObject tyre2;
    public ParticleSystem Smoke;
    public bool right;
    public bool isStart;
    public AudioSource carHorn;
    bool playhorn;
    // Use this for initialization
    void Start()
    {
        if (SceneManager.GetActiveScene().name == "2.Selection")
        {
            StartCar();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            if (tyre1 != null)
            {
                tyre1.transform.Rotate(0, 0, 5f);
            }
            if (tyre2 != null)
            {
                tyre2.transform.Rotate(0, 0, 5f);
            }
            if (left)
            {
                // Reaching Left_X_Pos or a non-positive x scale turns the object around instead of
                // moving it.
                if (transform.localScale.x > 0 && transform.localPosition.x > Left_X_Pos)
                {
                    // Speed is in local units per second: at 300 and 60 frames per second each
                    // frame moves 5 units.
                    transform.localPosition = new Vector3(transform.localPosition.x - MovingSpeed * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
                }
                else
                {
                    left = false;
                    right = true;
                    tempScale = tempScale * -1;
                    transform.localScale = new Vector3(tempScale, transform.localScale.y, transform.localScale.z);
                }

            }
            // Checked in the same frame right after a turn at the left end, so the object can
            // already move right in that frame.
            if (right)
            {
                if (transform.localScale.x < 0 && transform.localPosition.x < Right_X_Pos)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x + MovingSpeed * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
                }
                else
                {
                    left = true;
                    right = false;
                    tempScale = tempScale * -1;
                    transform.localScale = new Vector3(tempScale, transform.localScale.y, transform.localScale.z);
                }
            }

        }
    }

    public void StartCar()
    {
        // A second call stops the motion and the smoke where they are.
        isStart = !isStart;
        if (Smoke != null)
        {
            if (isStart)
            {
                Smoke.Play();
            }
            else
            {
                Smoke.Stop();

            }
        }
    }

    public void PlayCarHorn()
    {
        // The invoked call 5 seconds later turns the horn off again; a second click turns it off
        // sooner and cancels that call.
        playhorn = !playhorn;
        if (playhorn)
        {
            carHorn.Play();
            Invoke("PlayCarHorn", 5f);
        }
        else
        {
            CancelInvoke("PlayCarHorn");
            carHorn.Stop();

        }
    }

    public void PlayCrabSound()
    {
        // No timer stops this sound, and playhorn is shared with PlayCarHorn, so calls to either
        // method flip the same toggle.
        playhorn = !playhorn;
        if (playhorn)
        {
            carHorn.Play();
        }
        else
        {
            carHorn.Stop();

        }
    }
}
