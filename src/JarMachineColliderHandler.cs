/*
 * Catches objects tagged "surface" entering this trigger. An object not named "Mask" takes one
 * such object as its child at its origin and disables its own collider. The "Mask" object bounces
 * any surface to local (-5, -4) with iTween, then re-enables its collider and moves its first
 * child, retagged "PickAbleItems", to the drag-and-drop item parent.
 */
using UnityEngine;

public class JarMachineColliderHandler : MonoBehaviour
{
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
        // childCount == 0 lets this holder take only one surface.
        if (name != "Mask" && other.tag == "surface" && transform.childCount == 0)
        {
            GetComponent<BoxCollider2D>().enabled = false;
            other.gameObject.transform.parent = transform;
            other.transform.localPosition = Vector3.zero;
        }
        else if (name == "Mask" && other.tag == "surface")
        {
            GetComponent<BoxCollider2D>().enabled = false;
            other.transform.parent = transform;
            iTween.MoveTo(other.gameObject, iTween.Hash("x", -5.0f, "y", -4.0f, "time", .5f, "easetype", iTween.EaseType.easeOutBounce, "islocal", true, "oncomplete", "EnableBoxColliderOfMask", "oncompletetarget", this.gameObject));
        }

    }

    private void EnableBoxColliderOfMask()
    {
        if (name == "Mask")
        {
            GetComponent<BoxCollider2D>().enabled = true;
            if (gameObject.transform.childCount > 0)
            {
                gameObject.transform.GetChild(0).tag = "PickAbleItems";
                gameObject.transform.GetChild(0).transform.parent = DragAndDropCaltalia.Instance.ItemParent.transform;
            }
        }

    }
}
