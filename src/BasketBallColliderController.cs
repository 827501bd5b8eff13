/*
 * Catches an object tagged "Ball" entering this trigger: the ball is frozen, loses its collider,
 * is renamed "BasketBall" and is parented here, and this object's Animation starts 0.1 s later
 * through Dealy. EnableBallCollider then replaces that ball with a clone under the drag-and-drop
 * item parent, with its image and collider on and its old name restored.
 */
using UnityEngine;
using UnityEngine.UI;
public class BasketBallColliderController : MonoBehaviour
{
    GameObject TempBall;
    string Name;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Ball")
        {
            // Gravity and velocity are zeroed so the caught ball stays where it is parented
            // instead of falling on.
            DragAndDropCaltalia.Instance.draggedObject = null;
            collision.GetComponent<Rigidbody2D>().gravityScale = 0;
            collision.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            TempBall = collision.gameObject;
            Name = collision.gameObject.name;
            collision.GetComponent<BoxCollider2D>().enabled = false;
            collision.gameObject.name = "BasketBall";

            collision.gameObject.transform.parent = gameObject.transform;
            collision.gameObject.transform.SetSiblingIndex(1);
            Invoke("Dealy", .1f);
        }
    }

    void Dealy()
    {
        GetComponent<Animation>().Play();
    }

    void EnableBallCollider()
    {

        // Destroy only takes effect at the end of the frame, so TempBall can still be cloned on
        // the next line.
        Destroy(TempBall);
        GameObject T = Instantiate(TempBall, DragAndDropCaltalia.Instance.ItemParent.transform);
        T.GetComponent<Image>().enabled = true;
        T.GetComponent<BoxCollider2D>().enabled = true;
        T.transform.localPosition = new Vector3(-592, 8);
        T.name = Name;
    }

}
