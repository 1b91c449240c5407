using UnityEngine;

public class RotateArrow : MonoBehaviour
{
    private BowAndArrow bow;
    private GameObject hitTarget;

    public void setBow(GameObject bow)
    {
        this.bow = bow.GetComponent<BowAndArrow>();
    }

    void Update()
    {
        Rigidbody body = GetComponent<Rigidbody>();
        if (body == null || hitTarget != null)
        {
            return;
        }
        // Turns the arrow along its velocity.
        transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(body.velocity.y, body.velocity.x) * Mathf.Rad2Deg);

        // The field spans the birds' x range (-20 to 20) and ends at the bottom of the view: an arrow
        // that leaves it has missed.
        Vector3 position = transform.position;
        if (position.x > 20 || position.x < -20 || position.y < -Camera.main.orthographicSize)
        {
            bow.setPoints(0);
            bow.createArrow(false);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        int points;
        switch (other.gameObject.tag)
        {
            case "Target Tag": points = 10; break;
            case "eagleTagetTag": points = 100; break;
            case "goodTargetTag": points = 1; break;
            case "bedTargetTag": points = -1; break;
            default: return;
        }
        if (hitTarget != null)
        {
            return;
        }
        hitTarget = other.gameObject;
        // The arrow stops in the bird.
        Destroy(GetComponent<Rigidbody>());
        bow.deadTargetObject(hitTarget, transform.position);
        bow.setPoints(points);
        // The bird falls for a second, then it respawns and a new arrow is nocked.
        Invoke("targetDone", 1.0f);
    }

    void targetDone()
    {
        respawnTarget();
        bow.createArrow(true);
    }

    // A round that ends while the bird falls destroys this arrow first; the bird still respawns.
    void OnDestroy()
    {
        respawnTarget();
    }

    void respawnTarget()
    {
        if (hitTarget != null && !hitTarget.CompareTag("eagleTagetTag"))
        {
            bow.HitTargetObject(hitTarget);
        }
        hitTarget = null;
    }
}
