/*
 * Cycles the Image through the expression sprites in order, wrapping to the first, and holds each
 * for a random 1 to 3.5 seconds by having ChangeExpression invoke itself again; Start shows the
 * first sprite at once.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainMenuCharacterExpresion : MonoBehaviour
{

    public Sprite[] expression;
    Image myImage;
    float randomtime;
    int count;
    void Start()
    {
        myImage = GetComponent<Image>();
        ChangeExpression();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ChangeExpression()
    {
        myImage.sprite = expression[count];
        if(count < (expression.Length - 1))
        {
            count++;
        }
        else
        {
            count = 0;
        }
         randomtime = Random.Range(1f, 3.5f);
         Invoke("ChangeExpression", randomtime);
    }
}
