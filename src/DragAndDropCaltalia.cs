using UnityEngine;

/// <summary>
/// Holds the item being dragged and the parent of the pickable items.
/// </summary>
public class DragAndDropCaltalia : MonoBehaviour
{

    public static DragAndDropCaltalia Instance;

    /// <summary>
    /// The item being dragged; setting it to null releases the drag.
    /// </summary>
    public GameObject draggedObject;
    public GameObject ItemParent;

    void Awake()
    {
        Instance = this;
    }
}
