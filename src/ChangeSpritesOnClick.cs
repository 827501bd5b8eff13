/*
 * Swaps the sprite of this object's Image on each Clicked call and plays a sound chosen by the
 * object's name. With an empty ChangeSprites array it toggles between Image1 and Image2; otherwise
 * it steps through ChangeSprites in order and wraps to the start. FillGlass fills a
 * CoffeeCups_WaterGlass found in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangeSpritesOnClick : MonoBehaviour
{

    public Sprite Image1;
    public Sprite Image2;

    public Sprite[] ChangeSprites;
    public Image MyImage;
    int tempIndex;
    // Use this for initialization
    void Start()
    {
        // Replaces any Image assigned in the Inspector with the one on this object.
        MyImage = GetComponent<Image>();
        if (name == "Cartoon")
        {
            // Clicks only register where the sprite's alpha is at least 0.5, so transparent parts
            // of the cartoon are not clickable.
            MyImage.alphaHitTestMinimumThreshold = 0.5f;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Clicked()
    {
        if (ChangeSprites.Length == 0)
        {
            // Any sprite other than Image1, including none, switches to Image1.
            if (MyImage.sprite == Image1)
            {
                MyImage.sprite = Image2;
            }
            else
            {
                MyImage.sprite = Image1;
            }

            if (name == "Umberalla1" || name == "Umberalla2" || name == "Umberalla3")
            {
                SoundManager.Instance.PlayObjectsSounds(18);
            }
            else if (SceneManager.GetActiveScene().name != "6.PetShopAbc")
            {
                SoundManager.Instance.playClick();
            }
        }
        else
        {
            // tempIndex is the sprite shown on this click and advances afterwards, so with three
            // sprites successive clicks show 0, 1, 2, 0 and so on.
            MyImage.sprite = ChangeSprites[tempIndex];
            if (name == "EyeBall")
            {
                MyImage.SetNativeSize();
            }
           
            if (name == "Numbers")
            {
                // Passed one-based: the first sprite sends 1.
                SoundManager.Instance.NumbersClicked(tempIndex + 1);
            }
            else if (name == "Abc")
            {
                SoundManager.Instance.playAbc(tempIndex);
            }
            else if (SceneManager.GetActiveScene().name != "6.PetShopAbc")
            {
                SoundManager.Instance.playClick();
            }

            if (tempIndex < ChangeSprites.Length - 1)
            {
                tempIndex++;
            }
            else
            {
                tempIndex = 0;
            }
        }
    }

    public void FillGlass()
    {
        if (FindObjectOfType<CoffeeCups_WaterGlass>())
        {
            FindObjectOfType<CoffeeCups_WaterGlass>().ChangeSprite(1);
        }
    }
}
