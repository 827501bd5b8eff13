/*
 * Shows the full sprite for index 1 and the empty sprite for index 2, then resizes the Image to
 * that sprite's native size; any other index only resizes.
 */
using UnityEngine;
using UnityEngine.UI;
public class CoffeeCups_WaterGlass : MonoBehaviour
{
    public Sprite empty;
    public Sprite full;
    Image myImage;
    // Use this for initialization
    void Start()
    {
        myImage = GetComponent<Image>();
    }

    public void ChangeSprite(int index)
    {
        if (index == 1)
        {
            myImage.sprite = full;
        }
        else if (index == 2)
        {
            myImage.sprite = empty;
        }
        myImage.SetNativeSize();
    }
}
