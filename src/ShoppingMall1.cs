using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shopping mall scene controller; it turns the cash machine button on or off.
/// </summary>
public class ShoppingMall1 : MonoBehaviour
{

    public Button cashMachineBtn;

    public void ControllCashMachineBtn(bool state)
    {
        cashMachineBtn.enabled = state;
    }
}
