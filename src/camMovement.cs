using UnityEngine;

public class camMovement : MonoBehaviour
{
    private Vector3 startPosition;
    private GameObject arrow;

    void Awake()
    {
        startPosition = transform.position;
    }

    public void resetCamera()
    {
        transform.position = startPosition;
    }

    public void setArrow(GameObject arrow)
    {
        this.arrow = arrow;
    }

    void Update()
    {
        // Follows the flying arrow to the right, never left of where the camera started.
        if (arrow != null && arrow.GetComponent<Rigidbody>() != null)
        {
            Vector3 position = transform.position;
            position.x = Mathf.Max(startPosition.x, arrow.transform.position.x);
            transform.position = position;
        }
    }
}
