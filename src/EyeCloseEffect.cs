/*
 * Blinks an eye by toggling Images in an Invoke loop that reschedules itself, started in Start.
 * With no singleCloseImage it alternates close and open: open for 1.5 s, closed for 0.5 s.
 * Otherwise it toggles only singleCloseImage, hidden for a random 1.2 to 1.5 s and shown for 0.15
 * to 0.30 s.
 */
using UnityEngine;
using UnityEngine.UI;
public class EyeCloseEffect : MonoBehaviour
{

    public Image close;
    public Image open;
    public Image singleCloseImage;
    float timeA;
    float timeB;
    // Use this for initialization
    void Start()
    {
        EyeEffect();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void EyeEffect()
    {
        timeA = Random.Range(1.2f, 1.5f);
        timeB = Random.Range(0.15f, 0.30f);
        if (singleCloseImage == null)
        {
            if (close.enabled)
            {
                close.enabled = false;
                open.enabled = true;
                Invoke("EyeEffect", 1.5f);
            }
            else
            {
                close.enabled = true;
                open.enabled = false;
                Invoke("EyeEffect", .5f);
            }
        }
        else
        {
            if (singleCloseImage.enabled)
            {
                singleCloseImage.enabled = false;
                Invoke("EyeEffect", timeA);
            }
            else
            {
                singleCloseImage.enabled = true;
                Invoke("EyeEffect", timeB);
            }
        }

    }
}
