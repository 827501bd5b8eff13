/*
 * On click, shows the coffee layer and disables the button for one second; when that time ends,
 * the layer hides, the button comes back, and the last CoffeeCups_WaterGlass that collided with
 * the machine, if any, switches to its full sprite.
 */
using UnityEngine;
using UnityEngine.UI;
public class CoffeeMachine : MonoBehaviour
{

    public Image coffeeLayer;
    CoffeeCups_WaterGlass tempCup;

    public void CoffeeMachineClicked()
    {
        SoundManager.Instance.PlayObjectsSounds(5);
        coffeeLayer.enabled = true;
        GetComponent<Button>().enabled = false;
        Invoke("CoffeeLayerOff", 1f);
    }

    void CoffeeLayerOff()
    {
        coffeeLayer.enabled = false;
        GetComponent<Button>().enabled = true;
        if (tempCup != null)
        {
            tempCup.ChangeSprite(1);
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.GetComponent<CoffeeCups_WaterGlass>())
        {
            tempCup = other.gameObject.GetComponent<CoffeeCups_WaterGlass>();
        }

    }

}
