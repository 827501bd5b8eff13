/*
 * Runs a toy-picker machine. While the mouse is held on an object named "LeftBtn" or "RightBtn",
 * that object's instance slides the handle along local x within -120 to 120. MoveHandleDown swings
 * downBtn down and back, enables the hand collider and plays the handle's Animation.
 * FinalBtnClicked tips both jars open and back and drops what the hand holds into itemContainer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ToyPickerMachineControllers : MonoBehaviour
{

    public Transform handle;
    public GameObject downBtn;
    public GameObject jarLeft;
    public GameObject jarRight;
    public GameObject itemContainer;
    public BoxCollider2D handCollider;

    public int movingSpeed;

    bool left;
    bool right;
    GameObject tempObj;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The limit is checked before each step, so the handle can pass -120 or 120 by up to one
        // frame's movement; left wins when both flags are set.
        if (left && handle.localPosition.x > -120f)
        {
            // A two-argument Vector3 sets z to 0.
            handle.localPosition = new Vector3(handle.localPosition.x - movingSpeed * Time.deltaTime, handle.localPosition.y);
        }
        else if (right && handle.localPosition.x < 120f)
        {
            handle.localPosition = new Vector3(handle.localPosition.x + movingSpeed * Time.deltaTime, handle.localPosition.y);
        }
    }
    /// <summary>
    /// OnMouseDown and OnMouseUp need a collider on this object, and left and right belong to this
    /// instance, set only when its name matches.
    /// </summary>
    private void OnMouseDown()
    {
        SoundManager.Instance.PlayObjectsSounds(43);
        if (name == "LeftBtn")
        {
            left = true;
        }
        else if (name == "RightBtn")
        {
            right = true;
        }
    }

    private void OnMouseUp()
    {
        SoundManager.Instance.StopSound();
        if (name == "LeftBtn")
        {
            left = false;
        }
        else if (name == "RightBtn")
        {
            right = false;
        }
    }

    public void MoveHandleDown()
    {
        SoundManager.Instance.PlayObjectsSounds(43);
        // Turns downBtn to a local x rotation of -148 degrees over one second; on completion
        // RotateHandleBack returns it to 0.
        iTween.RotateTo(downBtn, iTween.Hash("x", -148, "time", 1, "easetype", iTween.EaseType.easeOutBounce, "islocal", true, "oncomplete", "RotateHandleBack", "oncompletetarget", this.gameObject));
        handCollider.enabled = true;
        handle.GetComponent<Animation>().Play();
    }

    void RotateHandleBack()
    {
        iTween.RotateTo(downBtn, iTween.Hash("x", 0, "time", 1, "easetype", iTween.EaseType.easeOutBounce, "islocal", true, "oncomplete", string.Empty));
    }

    public void FinalBtnClicked()
    {
        SoundManager.Instance.playParticleSound();
        iTween.RotateTo(jarLeft, iTween.Hash("z", -35, "time", .5f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true, "oncomplete", string.Empty));
        // Only jarRight's tween has a completion callback, and JarRotateBack then returns both
        // jars over one second.
        iTween.RotateTo(jarRight, iTween.Hash("z", 45, "time", .5f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true, "oncomplete", "JarRotateBack", "oncompletetarget", this.gameObject));

        // DropItem runs at once, while the jars are still opening.
        DropItem();
    }
    void JarRotateBack()
    {
        iTween.RotateTo(jarLeft, iTween.Hash("z", -0.18f, "time", 1, "easetype", iTween.EaseType.easeOutBounce, "islocal", true, "oncomplete", string.Empty));
        iTween.RotateTo(jarRight, iTween.Hash("z", 0.000f, "time", 1, "easetype", iTween.EaseType.easeOutBounce, "islocal", true, "oncomplete", string.Empty));

    }

    void DropItem()
    {

        // Only the hand's first child is dropped; with nothing held nothing moves.
        if (handCollider.transform.childCount > 0)
        {

            tempObj = handCollider.transform.GetChild(0).gameObject;
            tempObj.transform.parent = itemContainer.transform;
            // The item is reparented first, so the local y of 180 is measured in itemContainer's
            // space.
            iTween.MoveTo(tempObj, iTween.Hash("y", 180f, "time", 0.50f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true, "oncomplete", string.Empty, "oncompletetarget", this.gameObject));
        }
    }



}
