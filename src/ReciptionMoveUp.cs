/*
 * On start, plays an object sound, resets to the local origin and bounces up to local y 25 over
 * one second with iTween; on completion it enables the cash machine button of the ShoppingMall1
 * found in the scene.
 */
using UnityEngine;

public class ReciptionMoveUp : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        SoundManager.Instance.PlayObjectsSounds(21);
        transform.localPosition = Vector3.zero;
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 0.0f, "y", 25f, "time", 1, "easetype", iTween.EaseType.easeOutBounce, "islocal", true, "oncomplete", "ActivateCashMachineBtn", "oncompletetarget", this.gameObject));

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void ActivateCashMachineBtn()
    {
        print("Activate");
        FindObjectOfType<ShoppingMall1>().ControllCashMachineBtn(true);
    }
}
