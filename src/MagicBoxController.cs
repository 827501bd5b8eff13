/*
 * Each BoxClicked hides the lid, disables both box buttons and shows a joker, alternating joker1
 * and joker2 on successive clicks; two seconds later OffBox restores the lid and buttons and hides
 * both jokers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MagicBoxController : MonoBehaviour
{

    public Image boxLid;
    public Button boxBtn;
    public Button boxBtn2;
    public GameObject joker1;
    public GameObject joker2;
    private int tempJoker = 1;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BoxClicked()
    {
        SoundManager.Instance.playParticleSound();
        // tempJoker starts at 1, so the first click shows joker1 and the next joker2.
        if (tempJoker == 1)
        {
            tempJoker = 2;
            boxBtn.enabled = false;
            boxBtn2.enabled = false;
            boxLid.enabled = false;
            joker1.SetActive(true);
            // Both buttons stay disabled until OffBox, so the two-second reveal cannot be
            // restarted by clicking.
            Invoke("OffBox", 2f);
        }
        else
        {
            tempJoker = 1;
            boxBtn.enabled = false;
            boxBtn2.enabled = false;
            boxLid.enabled = false;
            joker2.SetActive(true);
            Invoke("OffBox", 2f);
        }
    }

    private void OffBox()
    {
        boxBtn.enabled = true;
        boxBtn2.enabled = true;
        boxLid.enabled = true;
        joker1.SetActive(false);
        joker2.SetActive(false);

    }
}
