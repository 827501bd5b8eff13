/*
 * When an object tagged "Bear" touches this trigger, this Image takes the bear's sprite, myHand
 * shows the hand sprite matching the bear's name, and the bear is passed to ToyShop to be sent
 * back to its slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigMonkeyColliderContoller : MonoBehaviour
{

    public Image myHand;
    public Sprite[] hands;
    
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Bear")
        {
            GetComponent<Image>().sprite = other.GetComponent<Image>().sprite;
            // A name other than Bear1, Bear2 or Bear3 leaves myHand unchanged.
            if(other.name == "Bear1")
            {
                myHand.sprite = hands[0];
            }
            else if(other.name == "Bear2")
            {
                myHand.sprite = hands[1];
            }
            else if(other.name == "Bear3")
            {
                myHand.sprite = hands[2];
            }
            ToyShop._instance.SendBearBackToItsPosition(other.gameObject);
        }
    }
}
